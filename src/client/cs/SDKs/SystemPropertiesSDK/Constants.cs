namespace Ixvevo.Bridge.Client.SDKs.SystemPropertiesSDK
{
    /// <summary>
    /// Provides common constant strings used across the System Properties SDK.
    /// This sealed class cannot be inherited and serves as a central location
    /// for shared string literals to ensure consistency.
    /// </summary>
    public sealed class Constants
    {
        /// <summary>
        /// Represents an empty JSON configuration/request.
        /// </summary>
        public const string EmptyRequest = @"{}";
    }
}
