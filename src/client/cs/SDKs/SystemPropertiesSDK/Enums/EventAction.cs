/*
 * Action kinds backed by uint; zero marks an invalid action and the rest count up implicitly.
 */
namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums
{
    public enum EventAction : uint
    {
        Invalid_Action                = 0,
        LaunchExe_Action,
        AppServiceNotification_Action,
    }
}
