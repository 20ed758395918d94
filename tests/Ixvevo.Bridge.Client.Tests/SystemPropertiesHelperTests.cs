using System;
using System.Threading.Tasks;
using Ixvevo.Bridge.Client;
using Ixvevo.Bridge.Client.Exceptions;
using Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK;
using Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums;
using Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects;
using SystemPropertiesStandIn;
using Xunit;

namespace Ixvevo.Bridge.Client.Tests
{
    // The helper has one static client, so every test that uses it runs in this one collection.
    [Collection("SystemPropertiesService")]
    public class SystemPropertiesHelperTests : IDisposable
    {
        private const string MyHp = "AD2F1837.myHP_v10z8vjag6ke6";
        /// <summary>
        /// xUnit creates a new class instance for each test, so this initializer starts a separate
        /// service for every test.
        /// </summary>
        private SystemPropertiesService service = Start("1.21.0.0");

        private static SystemPropertiesService Start(string version)
        {
            // Closes the helper's connection before the new service starts, so a pipe left from an
            // earlier service is not reused.
            SystemPropertiesHelper.CloseRPCConnection();
            // SMode 2 and RegistrationState 2 are read back as WindowsLockdownMode.Locked and
            // RegistrationState.CanBeDone, and SleepState 3 as 3u. The two machine keys feed
            // CopyRegistrationSubset.
            return new SystemPropertiesService(new ServiceState
            {
                Version = version,
                SMode = 2,
                HasBeenInSMode = true,
                RegistrationState = 2,
                SleepState = 3,
                InstalledPackageFamilyNames = { MyHp },
                MachineRegistration = { ["AutoLaunch"] = "1", ["TimeStamp"] = "2026-08-01" },
            });
        }

        public void Dispose()
        {
            SystemPropertiesHelper.CloseRPCConnection();
            service.Dispose();
        }

        [Fact]
        public void GetVersion_ReturnsTheServiceVersion_AcrossCloseAndDispose()
        {
            // The version comes from the server's hello and stays readable after the connection
            // closes and after a helper instance is disposed.
            Assert.Equal(new Version(1, 21, 0, 0), SystemPropertiesHelper.GetVersion());
            SystemPropertiesHelper.CloseRPCConnection();
            Assert.Equal(new Version(1, 21, 0, 0), SystemPropertiesHelper.GetVersion());
            new SystemPropertiesHelper().Dispose();
            Assert.Equal(new Version(1, 21, 0, 0), SystemPropertiesHelper.GetVersion());
        }

        [Fact]
        public async Task SMode_IsReadFromTheService()
        {
            Assert.Equal(WindowsLockdownMode.Locked, await SystemPropertiesHelper.GetSMode());
            Assert.True(await SystemPropertiesHelper.GetHasBeenInSMode());
        }

        [Fact]
        public async Task Registration_StateIsRead_AndTheSubsetIsCopiedOnce()
        {
            Assert.Equal(RegistrationState.CanBeDone, await SystemPropertiesHelper.GetRegistrationStateAsync());
            Assert.True(await SystemPropertiesHelper.CopyRegistrationSubset());
            Assert.False(await SystemPropertiesHelper.CopyRegistrationSubset());
        }

        [Fact]
        public async Task SkipAutoLaunchFor_IsReadBackByGetSkipAutoLaunchFor()
        {
            Assert.False(await SystemPropertiesHelper.GetSkipAutoLaunchFor("SkipOobeSettings"));
            Assert.True(await SystemPropertiesHelper.SkipAutoLaunchFor("SkipOobeSettings"));
            Assert.True(await SystemPropertiesHelper.GetSkipAutoLaunchFor("SkipOobeSettings"));
        }

        [Fact]
        public async Task IsUwpInstalled_AnswersForTheFamilyName()
        {
            Assert.True(await SystemPropertiesHelper.IsUwpInstalled(MyHp));
            Assert.False(await SystemPropertiesHelper.IsUwpInstalled("Contoso.Missing_8wekyb3d8bbwe"));
        }

        [Fact]
        public async Task RegisterAppPackageEvent_WithALaunchCommand_IsAccepted()
        {
            await SystemPropertiesHelper.RegisterAppPackageEvent(PackageCatalogEvent.PackageUpdating_Event, PackageCatalogEventAction.LaunchExe_Action,
                MyHp, new LaunchCommand { Path = @"C:\Tools\Updated.exe", Arguments = "--quiet" });
        }

        [Fact]
        public async Task PowerEvent_IsListedBySubscriptions_UntilUnregistered()
        {
            var launch = new LaunchCommand { Path = @"C:\Tools\OnSuspend.exe" };
            await SystemPropertiesHelper.RegisterPowerEvent(PowerEvent.PBT_APMSUSPEND, EventAction.LaunchExe_Action, launch);
            // GetSubscriptions reports event names, not actions, joined by commas. One
            // subscription gives just its name, and none gives an empty string.
            Assert.Equal("PBT_APMSUSPEND", (await SystemPropertiesHelper.GetSubscriptions()).power_events);

            await SystemPropertiesHelper.UnregisterPowerEvent(PowerEvent.PBT_APMSUSPEND, EventAction.LaunchExe_Action, launch);
            Assert.Equal("", (await SystemPropertiesHelper.GetSubscriptions()).power_events);
        }

        [Fact]
        public async Task FusionEvent_IsListedBySubscriptions_UntilUnregistered()
        {
            var notification = new AppServiceNotificationCommand { PackageFamilyName = MyHp, AppServiceName = "Fusion", DelayDeliverySec = "30" };
            await SystemPropertiesHelper.RegisterFusionEvent(FusionEvent.SYSTEM_BOOTUP, FusionEventAction.AppServiceNotification_Action, notification);
            Assert.Equal("SYSTEM_BOOTUP", (await SystemPropertiesHelper.GetSubscriptions()).fusion_events);

            await SystemPropertiesHelper.UnregisterFusionEvent(FusionEvent.SYSTEM_BOOTUP, FusionEventAction.AppServiceNotification_Action, notification);
            Assert.Equal("", (await SystemPropertiesHelper.GetSubscriptions()).fusion_events);
        }

        [Fact]
        public async Task GetSleepState_IsReadFromTheService()
        {
            Assert.Equal(3u, await SystemPropertiesHelper.GetSleepState());
        }

        [Fact]
        public async Task LaunchMyHpUwpIfNeeded_LaunchesOnlyWhenNothingWasLaunchedLately()
        {
            Assert.Equal(MyHpStartingPoint.Main, await SystemPropertiesHelper.LaunchMyHpUwpIfNeeded());
            Assert.Equal(MyHpStartingPoint.None, await SystemPropertiesHelper.LaunchMyHpUwpIfNeeded());
            Assert.True(await SystemPropertiesHelper.LaunchMyHpUwp());
            Assert.True(await SystemPropertiesHelper.LaunchMyHpUwp("registration"));
        }

        [Fact]
        public async Task McAfeeStubExecutedState_IsSetAndReadBack()
        {
            Assert.False(await SystemPropertiesHelper.GetMcAfeeStubExecutedState());
            Assert.Equal(0, await SystemPropertiesHelper.SetMcAfeeStubExecutedState(true));
            Assert.True(await SystemPropertiesHelper.GetMcAfeeStubExecutedState());
        }

        // Error paths

        [Fact]
        public async Task ServiceGoingAway_ThrowsUntilItIsBack()
        {
            // This first call connects, so the later failure comes from a broken open connection
            // rather than a missing one.
            Assert.Equal(WindowsLockdownMode.Locked, await SystemPropertiesHelper.GetSMode());
            service.Dispose();

            // The open pipe fails on write, and the client closes it and returns
            // RPC_S_SERVER_UNAVAILABLE. That status gets its message from the error table.
            var broken = await Assert.ThrowsAsync<HsaClientException>(() => SystemPropertiesHelper.GetSMode());
            Assert.Equal(RPC_STATUS.RPC_S_SERVER_UNAVAILABLE, broken.Status);
            // The pipe is gone now, so OpenConnection times out and the fixed connect message is
            // used instead of the status message.
            var noService = await Assert.ThrowsAsync<HsaClientException>(() => SystemPropertiesHelper.GetSMode());
            Assert.Equal("Unable to connect to Server", noService.Message);
            Assert.Equal("Unable to connect to Server", Assert.Throws<HsaClientException>(() => SystemPropertiesHelper.GetVersion()).Message);

            service = Start("1.21.0.0");
            Assert.Equal(WindowsLockdownMode.Locked, await SystemPropertiesHelper.GetSMode());
        }

        [Fact]
        public async Task DuplicateAppPackageEvent_ThrowsTheServiceErrorMessage()
        {
            var launch = new LaunchCommand { Path = @"C:\Tools\Installed.exe" };
            await SystemPropertiesHelper.RegisterAppPackageEvent(PackageCatalogEvent.PackageInstalling_Event, PackageCatalogEventAction.LaunchExe_Action, MyHp, launch);

            var error = await Assert.ThrowsAsync<HsaClientException>(() => SystemPropertiesHelper.RegisterAppPackageEvent(
                PackageCatalogEvent.PackageInstalling_Event, PackageCatalogEventAction.LaunchExe_Action, MyHp, launch));
            Assert.Equal(SystemPropertiesServiceErrors.DuplicateAppPackageEventError, error.Status);
            Assert.Equal(SystemPropertiesServiceErrors.ErrorMessages[SystemPropertiesServiceErrors.DuplicateAppPackageEventError], error.Message);
        }

        [Fact]
        public async Task UnregisterFusionEvent_OnAServiceOlderThan1_21_LeavesOutDelayDeliverySec()
        {
            // Replaces the 1.21 service with an older one. It fails any request whose
            // commandParams carry delayDeliverySec, so the call passing shows that the helper left
            // it out.
            service.Dispose();
            service = Start("1.20.0.0");

            await SystemPropertiesHelper.UnregisterFusionEvent(FusionEvent.SWITCH_10S_TO_10, FusionEventAction.AppServiceNotification_Action,
                new AppServiceNotificationCommand { PackageFamilyName = MyHp, AppServiceName = "Fusion", DelayDeliverySec = "30" });
        }
    }
}
