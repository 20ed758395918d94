/*
 * Reply to GetRegistrationStateAsync; the "registrationState" integer is cast directly to
 * RegistrationState.
 */
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class GetRegistrationStateResponse
    {
        [JsonProperty("registrationState")]
        public int RegistrationState { get; set; }
    }
}
