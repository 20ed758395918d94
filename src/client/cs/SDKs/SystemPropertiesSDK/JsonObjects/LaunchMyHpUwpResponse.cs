/*
 * Reply shared by both LaunchMyHpUwp overloads, which return "launched".
 */
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class LaunchMyHpUwpResponse
    {
        [JsonProperty("launched")]
        public bool Launched { get; set; }
    }
}
