/*
 * Command codes backed by int; every value is set explicitly and the sequence has gaps, with 1, 16
 * and 18 naming no member, so a code cannot be worked out from a member's position.
 */
namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums
{
    public enum SystemPropertiesServiceCommands
    {
        GetSMode = 0,
        GetRegistrationState = 2,
        SkipAutoLaunchForCriteria = 3,
        GetHasBeenInSMode = 4,
        GetSkipAutoLaunchForCriteria = 5,
        IsUwpInstalled = 6,
        RegisterAppPackageEvent = 7,
        CopyRegistrationSubset = 8,
        RegisterPowerEvent = 9,
        LaunchMyHpUwpIfNeeded = 10,
        LaunchMyHpUwp = 11,
        GetMcAfeeStubExecutedState = 12,
        SetMcAfeeStubExecutedState = 13,
        RegisterFusionEvent = 14,
        UnregisterFusionEvent = 15,
        LaunchMyHpUwpWithParameter = 17,
        UnregisterPowerEvent = 19,
        GetSubscriptions = 20,
        GetSleepState = 21,
    }
}
