using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixvevo.Bridge.Client.Error;
using Ixvevo.Bridge.Client.Exceptions;
using Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums;
using Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects;
using Ixvevo.Bridge.Client.Utils;
using Ixvevo.Bridge.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK
{
    /// <summary>
    /// All state is static. Every instance and every static method share one RPC client for the
    /// endpoint below.
    /// </summary>
    public class SystemPropertiesHelper : IDisposable
    {
        // Service Name to connect
        private const string ServiceName = "SystemPropertiesService";
        /// <summary>
        /// The client is looked up by this name once, in the static constructor. Changing the name
        /// affects every call in this class.
        /// </summary>
        private const string RpcClientEndPointName = "HPSysInfoRpcEndpoint";

        // RPC client for initiating request
        static RpcClient client;
        /// <summary>
        /// Built from the same ErrorMessages map that the utilHelper below uses, so both report the
        /// same text for a status.
        /// </summary>
        static RpcErrorHelper errorHelper;
        static SystemInformationEventSource logger;
        static UtilHelper utilHelper;

        /// <summary>
        /// Runs once per AppDomain, before first use. If GetClientForEndpoint throws here, the type
        /// cannot be used at all, because later accesses rethrow TypeInitializationException.
        /// </summary>
        static SystemPropertiesHelper()
        {
            errorHelper = new RpcErrorHelper(SystemPropertiesServiceErrors.ErrorMessages);
            logger = SystemInformationEventSource.Log;
            utilHelper = new UtilHelper(logger, SystemPropertiesServiceErrors.ErrorMessages);
            client = RpcClient.GetClientForEndpoint(RpcClientEndPointName);
        }

        /// <summary>
        /// Closes the shared static client, so disposing any one instance also disconnects every
        /// other user of this class.
        /// </summary>
        public void Dispose()
        {
            client.CloseConnection();
        }

        /// <summary>
        /// Clean Up Connection to RPC Server
        /// </summary>
        public static void CloseRPCConnection()
        {
            // Closes the same shared connection that Dispose closes.
            client.CloseConnection();
        }

        /// <summary>
        /// Get the S mode hardware setting
        /// </summary>
        /// <returns><see cref="WindowsLockdownMode"/> </returns>
        public static async Task<WindowsLockdownMode> GetSMode()
        {
            // The empty JSON object is sent because this command takes no input.
            JToken dynamicToken = await RpcClientUtil.RunCustomCapabilityCommandAsync<JToken>(client, utilHelper, logger, ServiceName, Constants.EmptyRequest, (uint)SystemPropertiesServiceCommands.GetSMode);
            GetSModeResponse response = dynamicToken.ToObject<GetSModeResponse>();
            // The enum cast does not validate, so an unknown integer from the service is returned
            // as an undefined WindowsLockdownMode value.
            return (WindowsLockdownMode)(response.SMode);
        }

        /// <summary>
        /// Copies the registration subset(AutoLaunch, AutoOpen keys, and protocol TimeStamp)
        /// from HKLM USER_REGISTRATION_KEY to HKCU REGISTRATION key. If they both don't exist,
        /// then the HKLM USER_REGISTRATION_KEY key is deleted and defaults to HKCU REGISTRATION key.
        /// </summary>
        /// <returns>True if the copy was successful, otherwise false</returns>
        public static async Task<bool> CopyRegistrationSubset()
        {
            JToken dynamicToken = await RpcClientUtil.RunCustomCapabilityCommandAsync<JToken>(client, utilHelper, logger, ServiceName, Constants.EmptyRequest, (uint)SystemPropertiesServiceCommands.CopyRegistrationSubset);
            CopyRegistrationSubsetResponse response = dynamicToken.ToObject<CopyRegistrationSubsetResponse>();
            return response.Copied;
        }

        /// <summary>
        /// Get whether the device has ever been in Windows S mode
        /// </summary>
        /// <returns>True if device has been in Windows S mode, otherwise false</returns>
        public static async Task<bool> GetHasBeenInSMode()
        {
            JToken dynamicToken = await RpcClientUtil.RunCustomCapabilityCommandAsync<JToken>(client, utilHelper, logger, ServiceName, Constants.EmptyRequest, (uint)SystemPropertiesServiceCommands.GetHasBeenInSMode);
            GetHasBeenInSModeResponse response = dynamicToken.ToObject<GetHasBeenInSModeResponse>();
            return response.HasBeenInSMode;
        }

        /// <summary>
        /// Get the device's registration state
        /// </summary>
        /// <returns><see cref="RegistrationState"/></returns>
        public static async Task<RegistrationState> GetRegistrationStateAsync()
        {
            JToken dynamicToken = await RpcClientUtil.RunCustomCapabilityCommandAsync<JToken>(client, utilHelper, logger, ServiceName, Constants.EmptyRequest, (uint)SystemPropertiesServiceCommands.GetRegistrationState);
            GetRegistrationStateResponse response = dynamicToken.ToObject<GetRegistrationStateResponse>();
            // Like GetSMode, this cast passes values outside the enum through unchanged.
            return (RegistrationState)response.RegistrationState;
        }

        /// <summary>
        /// Sets the state to the RunOnce key for the given Launcher key(i.e. SkipMcAfeeLauncher or SkipOobeSettings). 
        /// This changes the UPP RunOnce key in HKCU (or HKLM) Software\Microsoft\Windows\CurrentVersion\RunOnce
        /// to run the Launcher (i.e. SkipMcAfeeLauncher) with the flag that the app will check in
        /// order to avoid running after autoupdate (and after the user has run the app again). 
        /// </summary>
        /// <param name="keyName">The key name whose name-value pair dictates whether the autolauncher should skip OOBESettings</param>
        /// <returns>True if the state was set, otherwise false.</returns>
        public static async Task<bool> SkipAutoLaunchFor(string keyName)
        {
            // The same request shape is used for both the set and the get of the skip flag. Only
            // the command id differs.
            var requestObject = new SkipAutoLaunchRequest() { KeyName = keyName };
            string requestMessage = JsonConvert.SerializeObject(requestObject);

            JToken dynamicToken = await RpcClientUtil.RunCustomCapabilityCommandAsync<JToken>(client, utilHelper, logger, ServiceName, requestMessage, (uint)SystemPropertiesServiceCommands.SkipAutoLaunchForCriteria);
            SkipAutoLaunchResponse response = dynamicToken.ToObject<SkipAutoLaunchResponse>();
            return response.SetOperationOkay;
        }

        /// <summary>
        /// Gets the state for the given Launcher key(i.e. SkipMcAfeeLauncher or SkipOobeSettings). 
        /// </summary>
        /// <param name="keyName">The key name whose name-value pair dictates whether the autolauncher should skip OOBESettings</param>
        /// <returns>True if the setting is true, otherwise false.</returns>
        public static async Task<bool> GetSkipAutoLaunchFor(string keyName)
        {
            var requestObject = new SkipAutoLaunchRequest() { KeyName = keyName };
            string requestMessage = JsonConvert.SerializeObject(requestObject);

            JToken dynamicToken = await RpcClientUtil.RunCustomCapabilityCommandAsync<JToken>(client, utilHelper, logger, ServiceName, requestMessage, (uint)SystemPropertiesServiceCommands.GetSkipAutoLaunchForCriteria);
            GetSkipAutoLaunchResponse response = dynamicToken.ToObject<GetSkipAutoLaunchResponse>();
            return response.Skip;
        }

        /// <summary>
        /// Determines if a individual package family name for UWP is installed
        /// </summary>
        /// <param name="packageFamilyName">Package family name. Family names can be found under the HKLM
        /// Software\Microsoft\WindowsCurrentVersion\Appx\PackageRepository\Package registry keys with the 
        /// PackageID value name set to the PackageFamilyName.</param>
        /// <returns>True if the packagefamilyname is installed, otherwise false</returns>
        public static async Task<bool> IsUwpInstalled(string packageFamilyName)
        {
            var requestObject = new IsUwpInstalledRequest() { PackageFamilyName = packageFamilyName };
            string requestMessage = JsonConvert.SerializeObject(requestObject);

            JToken dynamicToken = await RpcClientUtil.RunCustomCapabilityCommandAsync<JToken>(client, utilHelper, logger, ServiceName, requestMessage, (uint)SystemPropertiesServiceCommands.IsUwpInstalled);
            IsUwpInstalledResponse response = dynamicToken.ToObject<IsUwpInstalledResponse>();
            return response.Installed;
        }

        /// <summary>
        /// Get Version of RPC and Service
        /// </summary>
        /// <returns>Version</returns>
        /// <exception cref="HsaClientException">
        /// On failing connection to RPC and Service
        /// </exception>
        public static Version GetVersion()
        {
            // Opens a connection on every call and throws if it fails. RemoveOptionalParameters
            // calls this, so unregister requests connect more than once.
            int status = client.OpenConnection();                                              
            if (status != RPC_STATUS.RPC_S_OK)
            {
                throw new HsaClientException(status, "Unable to connect to Server");
            }

            // This is the version reported by the server, not the version of this client library.
            return client.RpcServerInfo.ServerVersion;
        }

        /// <summary>
        /// This method registers an AppPackage event.
        /// </summary>
        /// <param name="catalogEvent">The catalog event <see cref="PackageCatalogEvent"/> </param>
        /// <param name="catalogEventAction">The catalog event action <see cref="PackageCatalogEventAction"/> </param>
        /// <param name="packageFamilyName">The package family name(hexidecimal alphanumeric string). 
        /// Once application is installed, can be found at 
        /// HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Appx\PackageRepository\Packages\ApplicationName_Version_Architecture_PublisherID\PackageID </param>
        /// <param name="catalogActionParams">Based on catalogEventAction, the catalogActionParams will have a derivative concrete
        /// class of type ICommand with InputParameters.</param>
        /// <exception cref="HsaClientException">On an error when setting or registering for an AppPackage event.</exception>
        public static async Task RegisterAppPackageEvent(PackageCatalogEvent catalogEvent, PackageCatalogEventAction catalogEventAction, 
            string packageFamilyName, Object catalogActionParams)
        {
            // Register and unregister calls open the connection themselves and check the status
            // directly, instead of going through RunCustomCapabilityCommandAsync.
            int status = client.OpenConnection();
            if (status != RPC_STATUS.RPC_S_OK)
            {
                throw new HsaClientException(status, "Unable to connect to Server");
            }

            // catalogActionParams is narrowed to the action's class first. A mismatched object
            // type is sent as null.
            var requestObject = new RegisterAppPackageEventRequest
            {
                CatalogEvent = catalogEvent,
                CatalogAction = catalogEventAction,
                PackageFamilyName = packageFamilyName,
                CatalogActionParams = CommandFactory.Create(catalogEventAction, catalogActionParams)
            };

            string requestMessage = JsonConvert.SerializeObject(requestObject);
            RpcClientResult responseObject = await client.ExecuteCommandAsync(ServiceName, (uint)SystemPropertiesServiceCommands.RegisterAppPackageEvent, requestMessage);

            if (responseObject.Status != RPC_STATUS.RPC_S_OK)
            {
                // Maps the status to text through ErrorMessages. This includes the
                // duplicate-registration status returned for a repeated request.
                throw new HsaClientException(responseObject.Status, errorHelper.GetMessageForStatus(responseObject.Status));
            }
        }

        /// <summary>
        /// Registers to recieve notifications on power state changes
        /// </summary>
        /// <param name="powerEvent">The PowerEvent for which the notification is requested</param>
        /// <param name="eventAction">Indicates what action to fulfill after the specified notification is triggered</param>
        /// <param name="commandParams">Allows to pass command params to execute specific command when the specified event is triggered</param>
        public static async Task RegisterPowerEvent(PowerEvent powerEvent, EventAction eventAction, Object commandParams)
        {
            int status = client.OpenConnection();
            if (status != RPC_STATUS.RPC_S_OK)
            {
                throw new HsaClientException(status, "Unable to connect to Server");
            }

            // Passing an AppServiceNotificationCommand for AppServiceNotification_Action carries
            // delayDeliverySec, which defaults to "0".
            var requestObject = new RegisterPowerEventRequest
            {
                PowerEventType = powerEvent,
                PowerEventAction = eventAction,
                CommandParams = CommandFactory.Create(eventAction, commandParams)
            };

            string requestMessage = JsonConvert.SerializeObject(requestObject);
            RpcClientResult responseObject = await client.ExecuteCommandAsync(ServiceName, (uint)SystemPropertiesServiceCommands.RegisterPowerEvent, requestMessage);

            if (responseObject.Status != RPC_STATUS.RPC_S_OK)
            {
                throw new HsaClientException(responseObject.Status, errorHelper.GetMessageForStatus(responseObject.Status));
            }
        }

        /// <summary>
        /// Get the device current sleep state
        /// </summary>
        /// <returns><see cref="GetSleepStateResponse"/></returns>
        public static async Task<UInt32> GetSleepState()
        {
            // Returns the raw unsigned value; no mapping to an enum is done here.
            JToken dynamicToken = await RpcClientUtil.RunCustomCapabilityCommandAsync<JToken>(client, utilHelper, logger, ServiceName, Constants.EmptyRequest, (uint)SystemPropertiesServiceCommands.GetSleepState);
            GetSleepStateResponse response = dynamicToken.ToObject<GetSleepStateResponse>();
            return response.sleepState;
        }

        /// <summary>
        /// Launch MyHP UWP if the launch needed.
        /// In order to minimize conflict with system UI actions, the launch will only trigger
        /// if the following condition are true:
        ///  1) It is the first screen state change since MyHP background task started.
        ///  2) No system UI events like, detachment from lid and tablet mode changes, since the MyHP background task started..
        ///  3) No other full screen apps are running.
        ///  4) MyHP hasn't been running before or MyHP hasn't been launched in the past 15 mins. 
        /// </summary>
        /// <returns><see cref="MyHpStartingPoint"/> </returns>
        public static async Task<MyHpStartingPoint> LaunchMyHpUwpIfNeeded()
        {
            // The service decides whether to launch. The result only reports the starting point.
            JToken dynamicToken = await RpcClientUtil.RunCustomCapabilityCommandAsync<JToken>(client, utilHelper, logger, ServiceName, Constants.EmptyRequest, (uint)SystemPropertiesServiceCommands.LaunchMyHpUwpIfNeeded);

            LaunchMyHpUwpIfNeededResponse response = dynamicToken.ToObject<LaunchMyHpUwpIfNeededResponse>();
            return response.StartingPoint;
        }

        /// <summary>
        /// Launch MyHP by calling the protocol.
        /// 
        /// This should be the caller's first call and then only call LaunchMyHpUwpIfNeeded if that returns false.
        /// This pattern will ensure that MyHP isn't launched too many times.
        /// </summary>
        /// <returns><see cref="LaunchMyHpUwpResponse"/></returns>
        public static async Task<bool> LaunchMyHpUwp()
        {
            JToken dynamicToken = await RpcClientUtil.RunCustomCapabilityCommandAsync<JToken>(client, utilHelper, logger, ServiceName, Constants.EmptyRequest, (uint)SystemPropertiesServiceCommands.LaunchMyHpUwp);

            LaunchMyHpUwpResponse response = dynamicToken.ToObject<LaunchMyHpUwpResponse>();
            return response.Launched;
        }

        /// <summary>
        /// Same reply shape as the parameterless overload, but it sends the parameter under the
        /// separate LaunchMyHpUwpWithParameter command id.
        /// </summary>
        public static async Task<bool> LaunchMyHpUwp(string parameter)
        {
            var requestObject = new LaunchMyHpWithParameterRequest { Parameter = parameter };
            string requestMessage = JsonConvert.SerializeObject(requestObject);

            JToken dynamicToken = await RpcClientUtil.RunCustomCapabilityCommandAsync<JToken>(client, utilHelper, logger, ServiceName, requestMessage, (uint)SystemPropertiesServiceCommands.LaunchMyHpUwpWithParameter);

            LaunchMyHpUwpResponse response = dynamicToken.ToObject<LaunchMyHpUwpResponse>();
            return response.Launched;
        }

        /// <summary>
        /// Get the McAfee Stub executed state.
        /// </summary>
        /// <returns>The current McAfee Stub executed state</returns>
        public static async Task<bool> GetMcAfeeStubExecutedState()
        {
            JToken dynamicToken = await RpcClientUtil.RunCustomCapabilityCommandAsync<JToken>(client, utilHelper, logger, ServiceName, Constants.EmptyRequest, (uint)SystemPropertiesServiceCommands.GetMcAfeeStubExecutedState);
            GetMcAfeeStubExecutedStateResponse response = dynamicToken.ToObject<GetMcAfeeStubExecutedStateResponse>();
            return response.launched;
        }

        /// <summary>
        /// Allows to set the state of the McAfee Stub in the Registry.
        /// </summary>
        /// <param name="newState">new state to set for the McAfee Stub.</param>
        /// <returns><see cref="SetMcAfeeStubExecutedStateResponse"/> </returns>
        public static async Task<int> SetMcAfeeStubExecutedState(bool newState)
        {
            // Connects explicitly before the request and throws HsaClientException if that fails.
            int status = client.OpenConnection();
            if (status != RPC_STATUS.RPC_S_OK)
            {
                throw new HsaClientException(status, "Unable to connect to Server");
            }


            var requestObject = new SetMcAfeeStubExecutedStateRequest
            {
                launched = newState
            };

            string requestMessage = JsonConvert.SerializeObject(requestObject);

            // The result integer comes back unchanged; this method attaches no meaning to it.
            JToken dynamicToken = await RpcClientUtil.RunCustomCapabilityCommandAsync<JToken>(client, utilHelper, logger, ServiceName, requestMessage, (uint)SystemPropertiesServiceCommands.SetMcAfeeStubExecutedState);
            SetMcAfeeStubExecutedStateResponse response = dynamicToken.ToObject<SetMcAfeeStubExecutedStateResponse>();
            return response.result;
        }

        /// <summary>
        /// Registers to recieve notifications on fusion state changes
        /// </summary>
        /// <param name="fusionEvent">The FusionEvent for which the notification is requested</param>
        /// <param name="fusionEventAction">Indicates what action to fulfill after the specified notification is triggered</param>
        /// <param name="commandParams">Allows to pass command params to execute specific command when the specified event is triggered</param>
        public static async Task RegisterFusionEvent(FusionEvent fusionEvent, FusionEventAction fusionEventAction, Object commandParams)
        {
            int status = client.OpenConnection();
            if (status != RPC_STATUS.RPC_S_OK)
            {
                throw new HsaClientException(status, "Unable to connect to Server");
            }

            // A commandParams object that does not match the fusion action's type is sent as null.
            var requestObject = new RegisterFusionEventRequest
            {
                FusionEventType = fusionEvent,
                FusionEventAction = fusionEventAction,
                CommandParams = CommandFactory.Create(fusionEventAction, commandParams)
            };

            string requestMessage = JsonConvert.SerializeObject(requestObject);
            RpcClientResult responseObject = await client.ExecuteCommandAsync(ServiceName, (uint)SystemPropertiesServiceCommands.RegisterFusionEvent, requestMessage);

            if (responseObject.Status != RPC_STATUS.RPC_S_OK)
            {
                throw new HsaClientException(responseObject.Status, errorHelper.GetMessageForStatus(responseObject.Status));
            }
        }

        /// <summary>
        /// Unregisters to recieve notifications on fusion state changes
        /// </summary>
        /// <param name="fusionEvent">The FusionEvent for which the notification was registered for</param>
        /// <param name="fusionEventAction">Indicates what action has been registered</param>
        /// <param name="commandParams">Extra parameters registered</param>
        public static async Task UnregisterFusionEvent(FusionEvent fusionEvent, FusionEventAction fusionEventAction, Object commandParams)
        {
            int status = client.OpenConnection();
            if (status != RPC_STATUS.RPC_S_OK)
            {
                throw new HsaClientException(status, "Unable to connect to Server");
            }

            var requestObject = new UnregisterFusionEventRequest
            {
                FusionEventType = fusionEvent,
                FusionEventAction = fusionEventAction,
                CommandParams = CommandFactory.Create(fusionEventAction, commandParams)
            };

            string requestMessage = JsonConvert.SerializeObject(requestObject);
            // Must run after serialization, because it edits the JSON text. It may call
            // GetVersion, which can throw on connection failure.
            requestMessage = RemoveOptionalParameters(requestMessage);
            RpcClientResult responseObject = await client.ExecuteCommandAsync(ServiceName, (uint)SystemPropertiesServiceCommands.UnregisterFusionEvent, requestMessage);

            if (responseObject.Status != RPC_STATUS.RPC_S_OK)
            {
                throw new HsaClientException(responseObject.Status, errorHelper.GetMessageForStatus(responseObject.Status));
            }

            _ = await client.ExecuteCommandAsync(ServiceName, (uint)SystemPropertiesServiceCommands.UnregisterFusionEvent, requestMessage);
        }

        // remove parameters that are not supported on an older version of the service.
        private static string RemoveOptionalParameters(string request)
        {
            // Queries the server each time; the version is not cached.
            Version version = SystemPropertiesHelper.GetVersion();

            // Strips only for versions below 1.21. For example, 0.9 and 1.20 are stripped, while
            // 1.21 and 2.0 keep delayDeliverySec.
            if (version.Major < 1 || (version.Major == 1 && version.Minor < 21))
            {
                // Parsed into a JObject so one nested property can be removed without knowing the
                // command type.
                JObject deserializedRequest = JsonConvert.DeserializeObject<JObject>(request);
                foreach (KeyValuePair<String, JToken> item in deserializedRequest)
                {
                    if (item.Key == "commandParams")
                    {
                        // Walks the direct children of commandParams, which are its properties
                        // when it is a JSON object.
                        foreach (JToken entry in item.Value)
                        {
                            if (entry.ToObject<JProperty>().Name == "delayDeliverySec")
                            {
                                // Only the first delayDeliverySec is removed. The break stops the
                                // inner enumeration right after the collection changes.
                                entry.Remove();
                                // The request is re-serialized only when something was removed.
                                // Otherwise the original string is returned untouched.
                                request = JsonConvert.SerializeObject(deserializedRequest);
                                break;
                            }
                        }
                    }
                }
            }
            return request;
        }

        /// <summary>
        /// Unregisters to recieve notifications on power state changes
        /// </summary>
        /// <param name="powerEvent">The PowerEvent for which the notification was registered for</param>
        /// <param name="eventAction">Indicates what action has been registered</param>
        /// <param name="commandParams">Extra parameters registered</param>
        public static async Task UnregisterPowerEvent(PowerEvent powerEvent, EventAction eventAction, Object commandParams)
        {
            int status = client.OpenConnection();
            if (status != RPC_STATUS.RPC_S_OK)
            {
                throw new HsaClientException(status, "Unable to connect to Server");
            }

            var requestObject = new UnregisterPowerEventRequest
            {
                PowerEventType = powerEvent,
                PowerEventAction = eventAction,
                CommandParams = CommandFactory.Create(eventAction, commandParams)
            };

            string requestMessage = JsonConvert.SerializeObject(requestObject);
            // Same version-dependent stripping as the fusion unregister, applied before the first
            // send.
            requestMessage = RemoveOptionalParameters(requestMessage);
            RpcClientResult responseObject = await client.ExecuteCommandAsync(ServiceName, (uint)SystemPropertiesServiceCommands.UnregisterPowerEvent, requestMessage);

            if (responseObject.Status != RPC_STATUS.RPC_S_OK)
            {
                throw new HsaClientException(responseObject.Status, errorHelper.GetMessageForStatus(responseObject.Status));
            }

            _ = await client.ExecuteCommandAsync(ServiceName, (uint)SystemPropertiesServiceCommands.UnregisterPowerEvent, requestMessage);
        }

        /// <summary>
        /// Provides a list of all events and actions currently subscribed with SystemProperties
        /// </summary>
        /// <returns>A <see cref="GetSubscriptionsResponse"/> with comma separated strings of power events and FusionEvents that are subscribed with SystemProperties</returns>
        public static async Task<GetSubscriptionsResponse> GetSubscriptions()
        {
            JToken dynamicToken = await RpcClientUtil.RunCustomCapabilityCommandAsync<JToken>(client, utilHelper, logger, ServiceName, Constants.EmptyRequest, (uint)SystemPropertiesServiceCommands.GetSubscriptions);
            // Returned as-is. Callers must split the comma-separated strings themselves.
            return dynamicToken.ToObject<GetSubscriptionsResponse>();
        }
    }
}
