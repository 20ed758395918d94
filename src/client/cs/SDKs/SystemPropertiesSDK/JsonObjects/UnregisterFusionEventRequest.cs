/*
 * Same JSON shape as the fusion registration request; after serialization,
 * RemoveOptionalParameters drops delayDeliverySec from commandParams when the service version is
 * below 1.21.
 */
using System;
using Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums;
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class UnregisterFusionEventRequest
    {
        [JsonProperty(PropertyName = "fusionEventType")]
        public FusionEvent FusionEventType { get; set; }

        [JsonProperty(PropertyName = "fusionEventAction")]
        public FusionEventAction FusionEventAction { get; set; }

        [JsonProperty(PropertyName = "commandParams")]
        public Object CommandParams { get; set; }
    }
}
