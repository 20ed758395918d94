/*
 * Reply to LaunchMyHpUwpIfNeeded; Json.NET converts "startingPoint" to MyHpStartingPoint, which
 * the caller returns unchanged.
 */
using Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums;
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class LaunchMyHpUwpIfNeededResponse
    {
        [JsonProperty("startingPoint")]
        public MyHpStartingPoint StartingPoint { get; set; }
    }
}
