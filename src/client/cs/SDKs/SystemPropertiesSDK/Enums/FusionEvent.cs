/*
 * Event kinds backed by uint and numbered from one, so SYSTEM_BOOTUP is 2 and zero names no
 * member.
 */
namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums
{
    public enum FusionEvent : uint
    {
        SWITCH_10S_TO_10 = 1,
        SYSTEM_BOOTUP
    }
}
