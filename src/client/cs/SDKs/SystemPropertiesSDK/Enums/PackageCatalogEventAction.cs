/*
 * Actions for package catalog events, backed by uint: 0 is invalid and 1 launches an executable.
 */
namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums
{
    public enum PackageCatalogEventAction : uint
    {
        Invalid_Action                = 0,
        LaunchExe_Action,
    }
}
