/*
 * Package catalog event kinds backed by uint; zero marks an invalid event and the rest take 1 to 7
 * implicitly, so reordering or inserting members changes their numeric values.
 */
namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums
{
    public enum PackageCatalogEvent :  uint
    {
        Invalid_Event                       = 0,
        PackageContentGroupStaging_Event,
        PackageInstalling_Event,
        PackageStaging_Event,        
        PackageStatusChanged_Event,
        PackageUninstalling_Event,        
        PackageUpdating_Event,
        PackageUninstall_Event_AllUsers,
    }
}
