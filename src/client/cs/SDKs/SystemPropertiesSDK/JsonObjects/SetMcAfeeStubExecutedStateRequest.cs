/*
 * Request body for SetMcAfeeStubExecutedState, carrying the new "launched" value.
 */
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class SetMcAfeeStubExecutedStateRequest
    {
        [JsonProperty(PropertyName = "launched")]
        public bool launched { get; set; }
    }
}
