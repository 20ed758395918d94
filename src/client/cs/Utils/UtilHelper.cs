using System.Collections.Generic;
using Ixvevo.Bridge.Client.Error;
using Ixvevo.Bridge.Client.Exceptions;
using Ixvevo.Bridge.Logging;

namespace Ixvevo.Bridge.Client.Utils
{
    public class UtilHelper
    {
        private readonly SystemInformationEventSource logger;
        private readonly RpcErrorHelper errorHelper;

        public UtilHelper(SystemInformationEventSource logger, Dictionary<int, string> errorMessages)
        {
            this.logger = logger;
            errorHelper = new RpcErrorHelper(errorMessages);
        }

        /// <summary>
        /// Logs and throws an <see cref="HsaClientException"/> when the status isn't RPC_S_OK,
        /// with the given message, else with the message for the status.
        /// </summary>
        public void ThrowIfFailed(int status, string message = null)
        {
            if (status != RPC_STATUS.RPC_S_OK)
            {
                // A message passed in wins over the dictionary, so a failed connect always reads
                // "Unable to connect to Server".
                message = message ?? errorHelper.GetMessageForStatus(status);
                // Logged before the throw, so the failure is traced even when a caller catches the
                // exception.
                logger.CommandFailed(message, status);
                throw new HsaClientException(status, message);
            }
        }
    }
}
