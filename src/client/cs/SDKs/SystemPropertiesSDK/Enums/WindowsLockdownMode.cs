/*
 * Lockdown modes: Unlocked, Trial and Locked take 0 to 2, and Max is 3.
 */
namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums
{
    //WindowsLockdownMode enum
    public enum WindowsLockdownMode
    {
        Unlocked = 0,
        Trial = 1,
        Locked = 2,
        Max = 3
    }
}
