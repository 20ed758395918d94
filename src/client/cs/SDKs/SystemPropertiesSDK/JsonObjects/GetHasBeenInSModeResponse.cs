/*
 * Reply to GetHasBeenInSMode; the "hasBeenInSMode" flag is returned directly.
 */
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class GetHasBeenInSModeResponse
    {
        [JsonProperty("hasBeenInSMode")]
        public bool HasBeenInSMode { get; set; }
    }
}
