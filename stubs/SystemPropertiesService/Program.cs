// Stand-in for HP's SystemPropertiesService (a Windows service): serves the SDK's commands on the local
// pipe HPSysInfoRpcEndpoint from a state file, until Ctrl+C.
using System;
using System.Threading.Tasks;
using SystemPropertiesStandIn;

var state = ServiceState.Load(args.Length > 0 ? args[0] : "stubs/SystemPropertiesService/state.json");
using var service = new SystemPropertiesService(state);
Console.WriteLine($"SystemPropertiesService stand-in {state.Version} listening on {SystemPropertiesService.PipeName}; Ctrl+C stops it.");

var stopped = new TaskCompletionSource();
Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.TrySetResult(); };
await stopped.Task;
