/*
 * Reply to GetMcAfeeStubExecutedState; the "launched" flag is returned as-is.
 */
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class GetMcAfeeStubExecutedStateResponse
    {
        [JsonProperty("launched")]
        public bool launched { get; set; }
    }
}
