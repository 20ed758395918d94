/*
 * Maps a failed RPC status to a message from a caller-supplied table. A status with no entry gets
 * a generic text that names the status number.
 */
using System.Collections.Generic;

namespace Ixvevo.Bridge.Client.Error
{
    public class RpcErrorHelper
    {
        private readonly Dictionary<int, string> messages;

        public RpcErrorHelper(Dictionary<int, string> messages)
        {
            this.messages = messages;
        }

        public string GetMessageForStatus(int status)
        {
            return messages.TryGetValue(status, out string message) ? message : $"The RPC call failed with status {status}";
        }
    }
}
