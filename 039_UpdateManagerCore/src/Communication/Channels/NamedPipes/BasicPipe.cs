/*
 * Frames message envelopes over a named pipe stream that the derived client and server classes
 * supply through PipeStream. Sending serializes an envelope, puts a four-byte length in front of
 * it and starts an asynchronous write. Receiving runs a self-restarting loop that reads that
 * header, then exactly that many bytes, decodes an envelope and raises ChannelMessageReceived.
 * When the stream ends, the loop stops and calls OnPipeClosed.
 */
using UpdateManager.Core.Communication.Envelopes;
using UpdateManager.Core.Communication.Messages;
using System;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace UpdateManager.Core.Communication.Channels.NamedPipes
{
	public abstract class BasicPipe : IChannelEntity
	{
		protected Action<BasicPipe> AsyncReaderStart;
		protected PipeStream PipeStream;

		#region IChannelEntity Members

		public bool CanSend()
		{
			// Only a client pipe reconnects here. It waits up to 3000 ms and, on success, starts
			// the read loop; a timeout is only traced, and the final connection state is what gets
			// returned.
			if (PipeStream is NamedPipeClientStream np)
			{
				if (!np.IsConnected)
					try
					{
						np.Connect(3000);
						StartStringReaderAsync();
					}
					catch (TimeoutException ex)
					{
						Logging.LogExt.TraceLog(this, $"{ex.Message}");
					}
					catch (Exception e)
					{
						Logging.LogExt.ErrorLog(this, e);
					}
			}

			return PipeStream.IsConnected;
		}

		public event ChannelEventHandler ChannelMessageReceived;

		/// <summary>
		/// Returns true as soon as the write is started; the write task is not awaited, so its
		/// failures never reach the caller.
		/// </summary>
		public bool Send(IMessageEnvelope message)
		{
			WriteBytes(MessageEnvelopeHelper.GetByteArray(message));
			Logging.LogExt.TraceLog(this, "Send - " + message.Body.Content);
			return true;
		}

		#endregion


		public EChannelType Type { get; protected set; }
		public string UniqueName { get; protected set; }


		public void Dispose()
		{
			ForceClose();
		}

		public void ForceClose()
		{
			PipeStream.Dispose();
			PipeStream = null;
		}

		public void Close()
		{
			PipeStream.WaitForPipeDrain();
			PipeStream.Close();
			PipeStream.Dispose();
			PipeStream = null;
		}

		public void StartStringReaderAsync()
		{
			StartByteReaderAsync(b =>
			{
				var message = MessageEnvelopeHelper.FromByteArray(b);
				if (message != null)
				{
					Logging.LogExt.TraceLog(this, $"{"Received"} - " + $"{message.Body?.ToString()}");
					ChannelMessageReceived?.Invoke(this, new ChannelEventArgs(message));
				}
			});
		}

		public void Flush()
		{
			PipeStream.Flush();
		}

		public Task WriteString(string str)
		{
			return WriteBytes(Encoding.UTF8.GetBytes(str));
		}

		public Task WriteBytes(byte[] bytes)
		{
			// Example: a 300-byte payload goes out as 304 bytes, the length 300 in machine byte
			// order followed by the data.
			var bytesWithHeader = BitConverter.GetBytes(bytes.Length).Concat(bytes).ToArray();
			return PipeStream.WriteAsync(bytesWithHeader, 0, bytesWithHeader.Length);
		}

		protected void StartByteReaderAsync(Action<byte[]> packetReceived)
		{
			var HeaderSize = 4;

			// Read the package size. Each package is sent with the length in the
			// 4 first bytes, followed by the actual data.
			var bDataLength = new byte[HeaderSize];

			ReadFullyAsync(bDataLength, HeaderSize).ContinueWith(t =>
			{
				var nBytesRead = t.Result;

				if (nBytesRead == 0)
				{
					OnPipeClosed();
					return;
				}

				var toRead = BitConverter.ToInt32(bDataLength, 0);

				var data = new byte[toRead];

				ReadFullyAsync(data, toRead).ContinueWith(t2 =>
				{
					nBytesRead = t2.Result;
					if (nBytesRead == 0)
					{
						OnPipeClosed();
						return;
					}

					packetReceived(data);
					// The loop re-arms only after a packet has been handled, so packets are
					// delivered one at a time and in order.
					StartByteReaderAsync(packetReceived);
				});
			});
		}


		private async Task<int> ReadFullyAsync(byte[] buffer, int count)
		{
			var total = 0;
			while (total < count)
			{
				var n = await PipeStream.ReadAsync(buffer, total, count - total);
				// An ended stream returns 0 even after a partial read, for example 2 of 4 header
				// bytes, so callers treat the pipe as closed.
				if (n == 0)
					return 0;
				total += n;
			}
			return total;
		}

		protected virtual void OnPipeClosed() { }
	}
}
