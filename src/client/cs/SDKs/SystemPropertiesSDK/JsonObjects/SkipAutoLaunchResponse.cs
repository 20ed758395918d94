/*
 * Reply to SkipAutoLaunchFor; "setOperationOkay" tells whether the state was set.
 */
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class SkipAutoLaunchResponse
    {
        [JsonProperty(PropertyName = "setOperationOkay")]
        public bool SetOperationOkay { get; set; }
    }
}
