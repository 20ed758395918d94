/*
 * Exception that carries the failed RPC or service status beside its message.
 */
using System;

namespace Ixvevo.Bridge.Client.Exceptions
{
    public class HsaClientException : Exception
    {
        public HsaClientException(int status, string message) : base(message)
        {
            Status = status;
        }

        public int Status { get; }
    }
}
