/*
 * Reply to SetMcAfeeStubExecutedState; the integer "result" is returned to callers.
 */
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class SetMcAfeeStubExecutedStateResponse
    {
        [JsonProperty(PropertyName = "result")]
        public int result { get; set; }
    }
}
