namespace Ixvevo.Bridge.Client
{
    /// <summary>
    /// Status codes of an RPC call, as Windows RPC names them.
    /// </summary>
    public static class RPC_STATUS
    {
        public const int RPC_S_OK = 0;
        /// <summary>
        /// Given both when connecting fails and when an open pipe breaks during a call.
        /// </summary>
        public const int RPC_S_SERVER_UNAVAILABLE = 1722;
    }
}
