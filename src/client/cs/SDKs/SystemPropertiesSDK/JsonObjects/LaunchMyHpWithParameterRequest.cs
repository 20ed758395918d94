namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    using Newtonsoft.Json;

    /// <summary>
    /// LaunchMyHp with a parameter
    /// </summary>
    public sealed class LaunchMyHpWithParameterRequest
    {
        /// <summary>
        /// Sent as given; a null parameter becomes JSON null.
        /// </summary>
        [JsonProperty("parameter")]
        public string Parameter { get; set; }
    }
}
