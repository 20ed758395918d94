/*
 * Reply to GetSubscriptions, which is returned whole to callers; its properties carry the
 * service's "fusion_events" and "power_events" strings unparsed.
 */
namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    using Newtonsoft.Json;

    /// <summary>
    /// Response containing the subscriptions
    /// </summary>
    public sealed class GetSubscriptionsResponse
    {
        [JsonProperty("fusion_events")]
        public string fusion_events { get; set; }

        [JsonProperty("power_events")]
        public string power_events { get; set; }
    }
}
