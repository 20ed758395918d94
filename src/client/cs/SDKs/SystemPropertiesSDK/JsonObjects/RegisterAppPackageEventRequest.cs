/*
 * Request body for RegisterAppPackageEvent, passed straight to ExecuteCommandAsync after
 * serialization.
 */
using System;
using Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.Enums;
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class RegisterAppPackageEventRequest
    {
        [JsonProperty(PropertyName = "catalogEvent")]
        public PackageCatalogEvent CatalogEvent { get; set; }

        [JsonProperty(PropertyName = "catalogAction")]
        public PackageCatalogEventAction CatalogAction { get; set; }

        [JsonProperty(PropertyName = "packageFamilyName")]
        public String PackageFamilyName { get; set; }

        /// <summary>
        /// Typed as object so that Json.NET serializes whatever CommandFactory returns: a
        /// LaunchCommand, another object passed through, or null when the type does not match the
        /// action.
        /// </summary>
        [JsonProperty(PropertyName = "catalogActionParams")]
        public Object CatalogActionParams { get; set; }
    }
}
