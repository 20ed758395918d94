/*
 * Power counterpart of the fusion unregister request; its JSON also passes through
 * RemoveOptionalParameters, which drops delayDeliverySec when the service version is below 1.21.
 */
using System;
using Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums;
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class UnregisterPowerEventRequest
    {
        [JsonProperty(PropertyName = "powerEventType")]
        public PowerEvent PowerEventType { get; set; }

        [JsonProperty(PropertyName = "eventAction")]
        public EventAction PowerEventAction { get; set; }

        [JsonProperty(PropertyName = "commandParams")]
        public Object CommandParams { get; set; }
    }
}
