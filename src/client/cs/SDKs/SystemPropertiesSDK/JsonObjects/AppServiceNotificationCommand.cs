/*
 * Payload for the AppServiceNotification event action, naming the target package, its app service
 * and an arbitrary payload object.
 */
using System;
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class AppServiceNotificationCommand
    {
        [JsonProperty(PropertyName = "packageFamilyName")]
        public String PackageFamilyName { get; set; }

        [JsonProperty(PropertyName = "appServiceName")]
        public String AppServiceName { get; set; }

        [JsonProperty(PropertyName = "payload")]
        public object Payload { get; set; }

        /// <summary>
        /// Defaults to "0"; RemoveOptionalParameters strips it when the service version is below
        /// 1.21.
        /// </summary>
        private string delay = "0";

        [JsonProperty(PropertyName = "delayDeliverySec")]
        public String DelayDeliverySec { get{ return delay;} set{delay = value;} }
    }
}
