/*
 * Reply to CopyRegistrationSubset; the "copied" flag is returned to the caller.
 */
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class CopyRegistrationSubsetResponse
    {
        [JsonProperty("copied")]
        public bool Copied { get; set; }
    }
}
