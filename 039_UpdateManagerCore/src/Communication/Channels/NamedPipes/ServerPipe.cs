/*
 * Server side of a named pipe that accepts connections asynchronously and, after each client
 * leaves, disconnects and waits for the next one. The constructor starts the first wait.
 * PipeConnected completes it, raises Connected and starts the read loop, and OnPipeClosed re-arms
 * the wait.
 */
using System;
using System.IO.Pipes;
using UpdateManager.Core.Logging;

namespace UpdateManager.Core.Communication.Channels.NamedPipes
{
    public class ServerPipe : BasicPipe
    {
        protected string PipeName { get; set; }

        protected NamedPipeServerStream ServerPipeStream;

        public ServerPipe(string pipeName, string uniqueName, Action<BasicPipe> asyncReaderStart)
        {
            try
            {
                AsyncReaderStart = asyncReaderStart;
                PipeName = pipeName;
                // Allows at most two server instances of this pipe name and uses message
                // transmission mode; the length-prefix framing in BasicPipe still applies on top
                // of it.
                ServerPipeStream = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 2, PipeTransmissionMode.Message, PipeOptions.Asynchronous);
                PipeStream = ServerPipeStream;

                ServerPipeStream.BeginWaitForConnection(PipeConnected, null);
                Type = EChannelType.Pc;
                UniqueName = uniqueName;
                LogExt.TraceLog(this, $"{"Server Pipe created with name"} {pipeName}");
            }
            catch (Exception e)
            {
                LogExt.ErrorLog(this, e);
            }
        }

        public event EventHandler<EventArgs> Connected;

        protected override void OnPipeClosed()
        {
            // Waits for the client to read pending data before disconnecting, then listens for a
            // new client on the same stream.
            if (ServerPipeStream.IsConnected)
            {
                ServerPipeStream.WaitForPipeDrain();
                ServerPipeStream.Disconnect();
                ServerPipeStream.BeginWaitForConnection(PipeConnected, null);
            }
        }

        protected void PipeConnected(IAsyncResult ar)
        {
            if (PipeStream != null)
            {
                ServerPipeStream.EndWaitForConnection(ar);
                Connected?.Invoke(this, new EventArgs());
                AsyncReaderStart(this);
            }
        }
    }
}
