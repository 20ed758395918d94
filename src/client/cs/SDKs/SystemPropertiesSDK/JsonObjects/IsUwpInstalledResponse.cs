/*
 * Reply to IsUwpInstalled; "installed" is returned to the caller directly.
 */
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class IsUwpInstalledResponse
    {
        [JsonProperty("installed")]
        public bool Installed { get; set; }
    }
}
