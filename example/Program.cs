// Asks the SystemPropertiesService (or its stand-in in stubs/) about the machine and registers for a power event.
using System;
using Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK;
using Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums;
using Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects;

// The calls below are all static, so this instance is used only by the Dispose at the end of the
// using block.
using (var helper = new SystemPropertiesHelper())
{
    Console.WriteLine($"Service version: {SystemPropertiesHelper.GetVersion()}");
    Console.WriteLine($"S mode: {await SystemPropertiesHelper.GetSMode()}");
    Console.WriteLine($"myHP installed: {await SystemPropertiesHelper.IsUwpInstalled("AD2F1837.myHP_v10z8vjag6ke6")}");

    var launch = new LaunchCommand { Path = @"C:\Tools\OnResume.exe", Arguments = "--resumed" };
    await SystemPropertiesHelper.RegisterPowerEvent(PowerEvent.PBT_APMRESUMESUSPEND, EventAction.LaunchExe_Action, launch);
    GetSubscriptionsResponse subscriptions = await SystemPropertiesHelper.GetSubscriptions();
    Console.WriteLine($"Power events subscribed: {subscriptions.power_events}");
    Console.WriteLine($"Fusion events subscribed: {subscriptions.fusion_events}");
}
