/*
 * The reply to one command: its status code and its response as JSON text.
 */
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client
{
    public sealed class RpcClientResult
    {
        [JsonProperty("status")]
        public int Status { get; set; }

        [JsonProperty("response")]
        public string Response { get; set; }
    }
}
