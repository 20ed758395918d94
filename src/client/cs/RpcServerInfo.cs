/*
 * Holds the server version read from the connection's first line.
 */
using System;

namespace Ixvevo.Bridge.Client
{
    public sealed class RpcServerInfo
    {
        public Version ServerVersion { get; set; }
    }
}
