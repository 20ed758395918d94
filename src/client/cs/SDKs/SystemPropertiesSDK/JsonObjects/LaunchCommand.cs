/*
 * Parameters for the LaunchExe action; CommandFactory keeps an object as the command params for
 * that action only when it is this type.
 */
using System;
using Newtonsoft.Json;

namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK.JsonObjects
{
    public sealed class LaunchCommand
    {
        [JsonProperty(PropertyName = "path")]
        public String Path { get; set; }

        [JsonProperty(PropertyName = "arguments")]
        public String Arguments { get; set; }
    }
}
