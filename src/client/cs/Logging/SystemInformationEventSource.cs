/*
 * EventSource that traces commands. It writes a verbose event with the service name and command
 * when a command starts, and an error event with the message and status when one fails. Log is the
 * shared instance.
 */
using System.Diagnostics.Tracing;

namespace Ixvevo.Bridge.Logging
{
    [EventSource(Name = "Ixvevo-Bridge-SystemInformation")]
    public sealed class SystemInformationEventSource : EventSource
    {
        public static readonly SystemInformationEventSource Log = new SystemInformationEventSource();

        [Event(1, Level = EventLevel.Verbose)]
        public void CommandStarted(string serviceName, int command)
        {
            WriteEvent(1, serviceName, command);
        }

        [Event(2, Level = EventLevel.Error)]
        public void CommandFailed(string message, int status)
        {
            WriteEvent(2, message, status);
        }
    }
}
