/*
 * Done, WillNotDo and CanBeDone take 0 to 2 implicitly, then Pending is set to 3 and Unknown jumps
 * to 99.
 */
namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums
{
    public enum RegistrationState
    {
        Done,
        WillNotDo,
        CanBeDone,
        Pending = 3,
        Unknown = 99,
    }
}
