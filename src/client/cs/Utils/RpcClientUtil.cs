using System.Threading.Tasks;
using Ixvevo.Bridge.Logging;
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.Utils
{
    public static class RpcClientUtil
    {
        /// <summary>
        /// Runs a command of the service and returns its response JSON as <typeparamref name="T"/>.
        /// </summary>
        /// <exception cref="Exceptions.HsaClientException">When the server can't be reached or the command fails.</exception>
        public static async Task<T> RunCustomCapabilityCommandAsync<T>(RpcClient client, UtilHelper utilHelper, SystemInformationEventSource logger,
            string serviceName, string request, uint command)
        {
            // Costs nothing when already connected; a failed connect throws this fixed message
            // instead of the status text.
            utilHelper.ThrowIfFailed(client.OpenConnection(), "Unable to connect to Server");

            logger.CommandStarted(serviceName, (int)command);
            RpcClientResult result = await client.ExecuteCommandAsync(serviceName, command, request);
            utilHelper.ThrowIfFailed(result.Status);

            // Only reached on RPC_S_OK; the response string is parsed again, this time as T.
            return JsonConvert.DeserializeObject<T>(result.Response);
        }
    }
}
