/*
 * Assigns the service's application error codes to named fields and maps each failure code to a
 * readable message. Each field passes a ServiceSpecificSuccessCodes value, cast to int, through
 * ErrorParser.ServiceApplicationErrorCode once, when the type initializes. SystemPropertiesHelper
 * hands ErrorMessages to RpcErrorHelper and UtilHelper, which look up the text for a failed RPC
 * status.
 */
using System.Collections.Generic;
using Ixvevo.Bridge.Client.Error;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums
{
    public sealed class SystemPropertiesServiceErrors
    {
        /// <summary>
        /// HpHsaSuccess has no entry in ErrorMessages, so a lookup for the success code finds no
        /// message here.
        /// </summary>
        public static int HpHsaSuccess = ErrorParser.ServiceApplicationErrorCode((int)ServiceSpecificSuccessCodes.HP_BRIDGE_S_OK);
        public static int FunctionNotFoundError = ErrorParser.ServiceApplicationErrorCode((int)ServiceSpecificSuccessCodes.HP_BRIDGE_S_FUNCTION_NOT_FOUND);
        public static int InternalError = ErrorParser.ServiceApplicationErrorCode((int)ServiceSpecificSuccessCodes.HP_BRIDGE_S_INTERNAL_SERVICE_ERROR);
        public static int FailedToParseJsonError = ErrorParser.ServiceApplicationErrorCode((int)ServiceSpecificSuccessCodes.HP_BRIDGE_S_FAILED_TO_PARSE_JSON);
        public static int PackageNotInstalledError = ErrorParser.ServiceApplicationErrorCode((int)ServiceSpecificSuccessCodes.HP_BRIDGE_S_PACKAGE_NOT_INSTALLED);
        public static int ClientImpersonationFailedError = ErrorParser.ServiceApplicationErrorCode((int)ServiceSpecificSuccessCodes.HP_BRIDGE_S_CLIENT_IMPERSONATION_FAILED);
        public static int AppPackageEventNotSupportedError = ErrorParser.ServiceApplicationErrorCode((int)ServiceSpecificSuccessCodes.HP_BRIDGE_S_PACKAGE_CATALOG_EVENT_NOT_SUPPORTED);
        public static int AppPackageEventCommandNotSupportedError = ErrorParser.ServiceApplicationErrorCode((int)ServiceSpecificSuccessCodes.HP_BRIDGE_S_PACKAGE_CATALOG_EVENT_COMMAND_NOT_SUPPORTED);
        public static int FailedToPersistRequestError = ErrorParser.ServiceApplicationErrorCode((int)ServiceSpecificSuccessCodes.HP_BRIDGE_S_FAILED_TO_PERSIST_REQUEST);
        public static int DuplicateAppPackageEventError = ErrorParser.ServiceApplicationErrorCode((int)ServiceSpecificSuccessCodes.HP_BRIDGE_S_DUPLICATE_PACKAGE_CATALOG_EVENT);

        /// <summary>
        /// Static field initializers run in declaration order, so this dictionary must stay below
        /// the code fields. If it were moved above them, every key would still be 0, the second Add
        /// would throw, and type initialization would fail. The collection initializer calls Add
        /// for each pair, so two codes that resolve to the same int would likewise throw.
        /// </summary>
        public static Dictionary<int, string> ErrorMessages = new Dictionary<int, string>()
        {
            { FunctionNotFoundError, "function is not supported" },
            { InternalError, "internal service error" },
            { FailedToParseJsonError, "The sent JSON message was invalid or had an unexpected format" },
            { PackageNotInstalledError, "The specified package was not installed" },
            { ClientImpersonationFailedError, "Failed to impersonate current user" },
            { AppPackageEventNotSupportedError, "The specified app package event is not supported" },
            { AppPackageEventCommandNotSupportedError, "The specified command is not supported for app package events" },
            { FailedToPersistRequestError, "Failed to persist request" },
            { DuplicateAppPackageEventError, "The specified RegisterAppPackageEvent request is a duplicate" }
        };
    }
}
