/*
 * Reply to GetSleepState; the unsigned "sleepState" value is returned unchanged.
 */
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class GetSleepStateResponse
    {
        [JsonProperty("sleepState")]
        public uint sleepState { get; set; }
    }
}
