/*
 * Sends and receives envelopes as UDP broadcasts on one port. The constructor binds a listener on
 * all local addresses at that port and starts a receive loop. In that loop, ReadMessage ends one
 * receive, decodes the datagram and raises it, then re-arms Listen from its finally block. The
 * loop and Dispose share _broadcastClient under _lock, and a null field ends the loop. Each Send
 * uses its own short-lived client.
 */
using UpdateManager.Core.Communication.Envelopes;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Logging;
using System;
using System.Net;
using System.Net.Sockets;

namespace UpdateManager.Core.Communication.Channels.UDP
{
	public class UdpHandler : IChannelEntity
	{
		private UdpClient _broadcastClient;
		private readonly object _lock = new object();

		public UdpHandler(string serverIp, int port)
		{
			InitializeObject(serverIp, port);
			Type = EChannelType.Network;
			UniqueName = serverIp;
		}

		public string UniqueName { get; private set; }
		public string IP { get; private set; }
		public int PortNo { get; private set; }

		
		public bool CanSend()
		{
			return true;
		}

		public event ChannelEventHandler ChannelMessageReceived;

		public bool Send(IMessageEnvelope message)
		{
			try
			{
				var data = MessageEnvelopeHelper.GetByteArray(message);
				LogExt.TraceLog(this, $"{"Sending message:"} {message.Body.Content}");
				var udpClient = new UdpClient();
				udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
				// Broadcast must be enabled on the socket before it can send to the broadcast
				// address.
				udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, true);
				udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontRoute, true);

				var endpoint = new IPEndPoint(IPAddress.Broadcast, PortNo);

				// Send the UDP broadcast packet
				var outBytes = udpClient.Send(data, data.Length, endpoint);
				LogExt.TraceLog(this, $"Sent Info: Length sent {outBytes}, Original Length: {data.Length}, IP: {endpoint.Address}, Port: {PortNo}");

				udpClient.Dispose();
			}
			catch (Exception ex)
			{
				LogExt.ErrorLog(this, ex.Message);
			}
			return true;
		}

		public EChannelType Type { get; protected set; }
		public void Dispose()
		{
			lock (_lock)
			{
				_broadcastClient?.Dispose();
				_broadcastClient = null;
			}
		}

		private UdpClient CreateUdpClient()
		{
			var listener = new UdpClient();
			listener.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			// ReuseAddress is set before Bind so that other sockets on this machine can bind the
			// same port as well.
			listener.Client.Bind(new IPEndPoint(IPAddress.Any, PortNo));
			return listener;
		}

		private void StopListener()
		{
			lock (_lock)
			{
				_broadcastClient?.Dispose();
				_broadcastClient = null;
			}
		}

		protected virtual void OnChannelMessageReceived(ChannelEventArgs e)
		{
			LogExt.TraceLog(this, $"{"Received"} - {e.Message.Body.Content}");
			ChannelMessageReceived?.Invoke(this, e);
		}

		private void InitializeObject(string serverIp, int port)
		{
			IP = serverIp;
			PortNo = port;
			StartListener();
		}

		private void StartListener()
		{
			try
			{
				StopListener();

				lock (_lock)
				{
					_broadcastClient = CreateUdpClient();
				}
				Listen();
			}
			catch (Exception ex)
			{
				LogExt.ErrorLog(this, ex.Message);
			}
		}

		private void ReadMessage(IAsyncResult result)
		{
			try
			{
				// Obtain incoming data
				IPEndPoint endpoint = null;
				byte[] bytes;

				lock (_lock)
				{
					// After Dispose the field is null, so bytes becomes null and the method
					// returns. The finally block's Listen then finds no client, and the loop ends.
					bytes = _broadcastClient?.EndReceive(result, ref endpoint);
				}

				if (bytes == null)
				{
					return;
				}

				var message = MessageEnvelopeHelper.FromByteArray(bytes);
				if (message != null)
				{
					LogExt.TraceLog(this, $"{"Read"} - " + $"{message.Body.Content}");
					OnChannelMessageReceived(new ChannelEventArgs(message));
				}
			}
			catch (Exception ex)
			{
				// ArgumentException is dropped without logging, while any other failure is logged;
				// in both cases the finally block keeps listening.
				if (!(ex is ArgumentException))
					LogExt.ErrorLog(this, ex.Message);
			}
			finally
			{
				try
				{
					Listen();
				}
				catch (Exception ex)
				{
					LogExt.ErrorLog(this, ex.Message);
				}
			}
		}

		private void Listen()
		{
			UdpClient clientCopy;
			lock (_lock)
			{
				// BeginReceive is called inside the lock so that Dispose cannot null and dispose
				// the client between the null check and the call.
				clientCopy = _broadcastClient;
				if (clientCopy == null)
					return;

				clientCopy.BeginReceive(ReadMessage, null);
			}
		}
	}
}
