/*
 * Key-name request shared by SkipAutoLaunchFor and GetSkipAutoLaunchFor.
 */
using System;
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class SkipAutoLaunchRequest
    {
        [JsonProperty(PropertyName = "keyName")]
        public String KeyName { get; set; }
    }
}
