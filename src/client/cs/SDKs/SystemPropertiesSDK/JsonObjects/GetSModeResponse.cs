/*
 * Reply to GetSMode; the caller casts "sMode" to WindowsLockdownMode.
 */
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class GetSModeResponse
    {
        [JsonProperty("sMode")]
        public int SMode { get; set; }
    }
}
