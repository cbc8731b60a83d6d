/*
 * Static entry points that build each kind of channel and register it with the MessageManager
 * singleton. Pipe channels get a callback that starts their read loop once connected. A client
 * pipe connects only if its registration succeeded, and setup failures for client pipes or UDP are
 * logged.
 */
using UpdateManager.Core.Communication.Channels.EventHandler;
using UpdateManager.Core.Communication.Channels.NamedPipes;
using UpdateManager.Core.Communication.Channels.UDP;
using System;

namespace UpdateManager.Core.Communication.Registrations
{
	public static class EventMessages
	{
		public static void Register(string uniqueName)
		{
			MessageManager.Initialize(new MessageHandler(uniqueName));
		}
	}

	public static class NamedPipes
	{
		public static void RegisterServer(string pipeName, string uniqueName)
		{
			MessageManager.Initialize(new ServerPipe(pipeName, uniqueName, p =>
			{
				p.StartStringReaderAsync();
			}));
		}

		public static void RegisterClient(string serverName, string pipeName, string uniqueName)
		{
			try
			{
				var clientPipe = new ClientPipe(serverName, pipeName, uniqueName, (p =>
				{
					p.StartStringReaderAsync();
				}));

				// Connecting only after a successful registration ensures that incoming messages
				// already have a handler when the read loop starts.
				if (MessageManager.Initialize(clientPipe))
					clientPipe.Connect();
			}
			catch (Exception e)
			{
				Logging.LogExt.ErrorLog(Logging.LogManager.Inst, e.Message);
			}
		}
	}

	public static class UdpClient
	{
		public static void Register(string ip, int port)
		{
			try
			{
				MessageManager.Initialize(new UdpHandler(ip, port));
			}
			catch (Exception e)
			{
				Logging.LogExt.ErrorLog(Logging.LogManager.Inst, e.Message);
			}
		}
	}
}
