/*
 * Client side of a named pipe. The constructor only creates the stream, and Connect waits up to
 * 3000 ms for the server before running the reader-start callback. A failed constructor leaves
 * PipeStream unset, and a timed-out Connect is traced and can be retried later through CanSend.
 */
using System;
using System.IO.Pipes;
using UpdateManager.Core.Logging;

namespace UpdateManager.Core.Communication.Channels.NamedPipes
{
    public class ClientPipe : BasicPipe
    {
        protected NamedPipeClientStream ClientPipeStream;

        public ClientPipe(string serverName, string pipeName, string uniqueName, Action<BasicPipe> asyncReaderStart)
        {
            try
            {
                AsyncReaderStart = asyncReaderStart;
                ClientPipeStream = new NamedPipeClientStream(serverName, pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
                LogExt.TraceLog(this, $"{"Client Pipe connected to pipe name"} {pipeName}");
                PipeStream = ClientPipeStream;
                Type = EChannelType.Pc;
                UniqueName = uniqueName;
            }
            catch (Exception e)
            {
                LogExt.ErrorLog(this, e);
            }
        }

        public void Connect()
        {
            try
            {
                ClientPipeStream.Connect(3000);
                // Runs only after a successful connect, because reading from an unconnected pipe
                // stream fails.
                AsyncReaderStart(this);
            }
            catch (TimeoutException ex)
            {
                LogExt.TraceLog(this, $"{ex.Message}");
            }
            catch (Exception e)
            {
                LogExt.ErrorLog(this, e);
            }
        }
    }
}
