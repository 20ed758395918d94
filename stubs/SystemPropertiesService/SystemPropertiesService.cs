// Stand-in for HP's SystemPropertiesService (a Windows service reached by RPC): listens on the local named pipe
// HPSysInfoRpcEndpoint, speaks RpcClient's protocol, and answers each command from a ServiceState and earlier calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ixvevo.Bridge.Client;
using Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums;
using Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SystemPropertiesStandIn
{
    public sealed class SystemPropertiesService : IDisposable
    {
        public const string PipeName = "HPSysInfoRpcEndpoint";
        private const string ServiceName = "SystemPropertiesService";
        private static readonly string[] RegistrationSubset = { "AutoLaunch", "AutoOpen", "TimeStamp" };
        private static readonly TimeSpan RelaunchInterval = TimeSpan.FromMinutes(15);
        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        private readonly ServiceState state;
        private readonly CancellationTokenSource stopping = new CancellationTokenSource();
        private readonly List<NamedPipeServerStream> connections = new List<NamedPipeServerStream>();
        private readonly Task listening;

        private readonly HashSet<string> skipAutoLaunchKeys = new HashSet<string>();
        private readonly HashSet<string> appPackageEvents = new HashSet<string>();
        private readonly HashSet<(PowerEvent Event, EventAction Action)> powerEvents = new HashSet<(PowerEvent, EventAction)>();
        private readonly HashSet<(FusionEvent Event, FusionEventAction Action)> fusionEvents = new HashSet<(FusionEvent, FusionEventAction)>();
        private DateTime? lastLaunch;

        public SystemPropertiesService(ServiceState state)
        {
            this.state = state;
            listening = ListenAsync();
        }

        public void Dispose()
        {
            stopping.Cancel();
            listening.Wait();
            lock (connections)
            {
                connections.ForEach(pipe => pipe.Dispose());
                connections.Clear();
            }
        }

        private async Task ListenAsync()
        {
            NamedPipeServerStream pipe = NewPipe();
            while (true)
            {
                try
                {
                    await pipe.WaitForConnectionAsync(stopping.Token);
                }
                catch (OperationCanceledException)
                {
                    pipe.Dispose();
                    return;
                }
                NamedPipeServerStream connected = pipe;
                // the next instance listens before the connected one can close, or the pipe would go away in between
                pipe = NewPipe();
                lock (connections)
                {
                    connections.Add(connected);
                }
                _ = ServeAsync(connected);
            }
        }

        private static NamedPipeServerStream NewPipe()
        {
            return new NamedPipeServerStream(PipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
                PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
        }

        private async Task ServeAsync(NamedPipeServerStream pipe)
        {
            var reader = new StreamReader(pipe, Utf8);
            var writer = new StreamWriter(pipe, Utf8) { AutoFlush = true, NewLine = "\n" };
            try
            {
                await writer.WriteLineAsync(JsonConvert.SerializeObject(new { version = state.Version }));
                string line;
                while ((line = await reader.ReadLineAsync()) != null)
                {
                    JObject call = JObject.Parse(line);
                    (int status, object response) = Handle((string)call["service"], (uint)call["command"], (string)call["request"]);
                    string responseJson = response == null ? null : JsonConvert.SerializeObject(response);
                    await writer.WriteLineAsync(JsonConvert.SerializeObject(new { status, response = responseJson }));
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
                // the client went away, or the service is stopping
            }
            finally
            {
                lock (connections)
                {
                    if (connections.Remove(pipe))
                    {
                        pipe.Dispose();
                    }
                }
            }
        }

        private (int Status, object Response) Handle(string service, uint command, string request)
        {
            if (service != ServiceName)
            {
                return (SystemPropertiesServiceErrors.FunctionNotFoundError, null);
            }

            JObject json;
            try
            {
                json = JObject.Parse(request);
            }
            catch (JsonException)
            {
                return (SystemPropertiesServiceErrors.FailedToParseJsonError, null);
            }

            // a service older than 1.21 did not know delayDeliverySec
            if (Version.Parse(state.Version) < new Version(1, 21) && (json["commandParams"] as JObject)?["delayDeliverySec"] != null)
            {
                return (SystemPropertiesServiceErrors.FailedToParseJsonError, null);
            }

            lock (state)
            {
                return Run((SystemPropertiesServiceCommands)command, json);
            }
        }

        private (int Status, object Response) Run(SystemPropertiesServiceCommands command, JObject request)
        {
            switch (command)
            {
                case SystemPropertiesServiceCommands.GetSMode:
                    return Ok(new GetSModeResponse { SMode = state.SMode });
                case SystemPropertiesServiceCommands.GetHasBeenInSMode:
                    return Ok(new GetHasBeenInSModeResponse { HasBeenInSMode = state.HasBeenInSMode });
                case SystemPropertiesServiceCommands.GetRegistrationState:
                    return Ok(new GetRegistrationStateResponse { RegistrationState = state.RegistrationState });
                case SystemPropertiesServiceCommands.GetSleepState:
                    return Ok(new GetSleepStateResponse { sleepState = state.SleepState });
                case SystemPropertiesServiceCommands.GetMcAfeeStubExecutedState:
                    return Ok(new GetMcAfeeStubExecutedStateResponse { launched = state.McAfeeStubExecuted });
                case SystemPropertiesServiceCommands.SetMcAfeeStubExecutedState:
                    state.McAfeeStubExecuted = request.ToObject<SetMcAfeeStubExecutedStateRequest>().launched;
                    return Ok(new SetMcAfeeStubExecutedStateResponse { result = 0 });
                case SystemPropertiesServiceCommands.CopyRegistrationSubset:
                    bool copied = false;
                    foreach (string key in RegistrationSubset.Where(state.MachineRegistration.ContainsKey))
                    {
                        state.UserRegistration[key] = state.MachineRegistration[key];
                        copied = true;
                    }
                    state.MachineRegistration.Clear();
                    return Ok(new CopyRegistrationSubsetResponse { Copied = copied });
                case SystemPropertiesServiceCommands.SkipAutoLaunchForCriteria:
                    string keyName = request.ToObject<SkipAutoLaunchRequest>().KeyName;
                    if (string.IsNullOrEmpty(keyName))
                    {
                        return Ok(new SkipAutoLaunchResponse { SetOperationOkay = false });
                    }
                    skipAutoLaunchKeys.Add(keyName);
                    return Ok(new SkipAutoLaunchResponse { SetOperationOkay = true });
                case SystemPropertiesServiceCommands.GetSkipAutoLaunchForCriteria:
                    return Ok(new GetSkipAutoLaunchResponse { Skip = skipAutoLaunchKeys.Contains(request.ToObject<SkipAutoLaunchRequest>().KeyName) });
                case SystemPropertiesServiceCommands.IsUwpInstalled:
                    string familyName = request.ToObject<IsUwpInstalledRequest>().PackageFamilyName;
                    return Ok(new IsUwpInstalledResponse { Installed = state.InstalledPackageFamilyNames.Contains(familyName) });
                case SystemPropertiesServiceCommands.RegisterAppPackageEvent:
                    return appPackageEvents.Add(request.ToString(Formatting.None))
                        ? Ok(new object())
                        : (SystemPropertiesServiceErrors.DuplicateAppPackageEventError, null);
                case SystemPropertiesServiceCommands.RegisterPowerEvent:
                case SystemPropertiesServiceCommands.UnregisterPowerEvent:
                    var power = request.ToObject<RegisterPowerEventRequest>();
                    return Subscribe(powerEvents, (power.PowerEventType, power.PowerEventAction), command == SystemPropertiesServiceCommands.RegisterPowerEvent);
                case SystemPropertiesServiceCommands.RegisterFusionEvent:
                case SystemPropertiesServiceCommands.UnregisterFusionEvent:
                    var fusion = request.ToObject<RegisterFusionEventRequest>();
                    return Subscribe(fusionEvents, (fusion.FusionEventType, fusion.FusionEventAction), command == SystemPropertiesServiceCommands.RegisterFusionEvent);
                case SystemPropertiesServiceCommands.GetSubscriptions:
                    return Ok(new GetSubscriptionsResponse
                    {
                        fusion_events = string.Join(",", fusionEvents.Select(s => s.Event).Distinct()),
                        power_events = string.Join(",", powerEvents.Select(s => s.Event).Distinct())
                    });
                case SystemPropertiesServiceCommands.LaunchMyHpUwp:
                    return Ok(new LaunchMyHpUwpResponse { Launched = Launch(null) });
                case SystemPropertiesServiceCommands.LaunchMyHpUwpWithParameter:
                    return Ok(new LaunchMyHpUwpResponse { Launched = Launch(request.ToObject<LaunchMyHpWithParameterRequest>().Parameter) });
                case SystemPropertiesServiceCommands.LaunchMyHpUwpIfNeeded:
                    bool needed = lastLaunch == null || DateTime.UtcNow - lastLaunch >= RelaunchInterval;
                    return Ok(new LaunchMyHpUwpIfNeededResponse { StartingPoint = needed && Launch(null) ? MyHpStartingPoint.Main : MyHpStartingPoint.None });
                default:
                    return (SystemPropertiesServiceErrors.FunctionNotFoundError, null);
            }
        }

        private bool Launch(string parameter)
        {
            Console.WriteLine(parameter == null ? "Launching myHP" : $"Launching myHP with {parameter}");
            lastLaunch = DateTime.UtcNow;
            return true;
        }

        // removing a subscription that isn't there is no error
        private static (int, object) Subscribe<T>(HashSet<T> subscriptions, T subscription, bool register)
        {
            _ = register ? subscriptions.Add(subscription) : subscriptions.Remove(subscription);
            return Ok(new object());
        }

        private static (int, object) Ok(object response)
        {
            return (RPC_STATUS.RPC_S_OK, response);
        }
    }
}
