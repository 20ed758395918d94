/*
 * Keeps one connection per endpoint name to a local named-pipe RPC server and runs commands over
 * it one at a time. OpenConnection connects and reads the server's hello to learn its version, and
 * returns at once if already connected. ExecuteCommandAsync sends one request line and reads one
 * reply line. An IOException during a command closes the connection, so the next OpenConnection
 * reconnects. One semaphore serializes connect, close and commands.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ixvevo.Bridge.Client
{
    /// <summary>
    /// Client of a service's local RPC endpoint, reached over the local named pipe of the endpoint's name:
    /// UTF-8, one JSON object a line. The service first sends {"version":...}; each call sends
    /// {"service","command","request"} and reads {"status","response"}.
    /// </summary>
    public class RpcClient
    {
        private const int ConnectTimeoutMs = 1000;
        /// <summary>
        /// There is one client per endpoint name for the whole process, so all callers of one name
        /// share a connection.
        /// </summary>
        private static readonly ConcurrentDictionary<string, RpcClient> clients = new ConcurrentDictionary<string, RpcClient>();

        private readonly string endpointName;
        private readonly SemaphoreSlim gate = new SemaphoreSlim(1, 1);
        private NamedPipeClientStream pipe;
        private StreamReader reader;
        private StreamWriter writer;

        private RpcClient(string endpointName)
        {
            this.endpointName = endpointName;
        }

        /// <summary>
        /// Set by each successful OpenConnection and never cleared by Close, so the last server
        /// version stays readable after the connection is gone.
        /// </summary>
        public RpcServerInfo RpcServerInfo { get; private set; }

        public static RpcClient GetClientForEndpoint(string endpointName)
        {
            return clients.GetOrAdd(endpointName, name => new RpcClient(name));
        }

        public int OpenConnection()
        {
            gate.Wait();
            try
            {
                if (pipe != null)
                {
                    return RPC_STATUS.RPC_S_OK;
                }

                var stream = new NamedPipeClientStream(".", endpointName, PipeDirection.InOut, PipeOptions.Asynchronous);
                try
                {
                    stream.Connect(ConnectTimeoutMs);
                    reader = new StreamReader(stream, new UTF8Encoding(false));
                    writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
                    // The server's first line is its hello. If the stream ends before it, the
                    // IOException below reports the server as unavailable.
                    JObject hello = JObject.Parse(reader.ReadLine() ?? throw new IOException("The server closed the connection"));
                    RpcServerInfo = new RpcServerInfo { ServerVersion = Version.Parse((string)hello["version"]) };
                    // pipe is set only after the hello is read, so a failed handshake leaves the
                    // client disconnected and a later call tries again.
                    pipe = stream;
                    return RPC_STATUS.RPC_S_OK;
                }
                catch (Exception e) when (e is IOException || e is TimeoutException)
                {
                    stream.Dispose();
                    return RPC_STATUS.RPC_S_SERVER_UNAVAILABLE;
                }
            }
            finally
            {
                gate.Release();
            }
        }

        public void CloseConnection()
        {
            gate.Wait();
            try
            {
                Close();
            }
            finally
            {
                gate.Release();
            }
        }

        public async Task<RpcClientResult> ExecuteCommandAsync(string serviceName, uint command, string request)
        {
            await gate.WaitAsync();
            try
            {
                // When not connected, the call reports an unreachable server without trying to
                // connect.
                if (pipe == null)
                {
                    return new RpcClientResult { Status = RPC_STATUS.RPC_S_SERVER_UNAVAILABLE };
                }

                await writer.WriteLineAsync(JsonConvert.SerializeObject(new { service = serviceName, command, request }));
                string line = await reader.ReadLineAsync() ?? throw new IOException("The server closed the connection");
                return JsonConvert.DeserializeObject<RpcClientResult>(line);
            }
            catch (IOException)
            {
                // Drops the broken pipe so that the next OpenConnection builds a fresh connection
                // instead of returning OK for this one.
                Close();
                return new RpcClientResult { Status = RPC_STATUS.RPC_S_SERVER_UNAVAILABLE };
            }
            finally
            {
                gate.Release();
            }
        }

        private void Close()
        {
            pipe?.Dispose();
            pipe = null;
        }
    }
}
