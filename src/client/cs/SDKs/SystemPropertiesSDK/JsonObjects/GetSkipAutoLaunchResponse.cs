/*
 * Reply to GetSkipAutoLaunchFor; "skip" reports the stored setting for the key.
 */
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class GetSkipAutoLaunchResponse
    {
        [JsonProperty(PropertyName = "skip")]
        public bool Skip { get; set; }
    }
}
