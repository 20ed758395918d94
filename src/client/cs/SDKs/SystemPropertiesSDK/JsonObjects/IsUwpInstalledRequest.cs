/*
 * Request body for IsUwpInstalled, serialized as a single "packageFamilyName" field before the RPC
 * call.
 */
using System;
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class IsUwpInstalledRequest
    {
        [JsonProperty(PropertyName = "packageFamilyName")]
        public String PackageFamilyName { get; set; }
    }
}
