/*
 * Carries one received message envelope to channel event handlers; the envelope is set once, at
 * construction.
 */
using UpdateManager.Core.Communication.Messages;
using System;

namespace UpdateManager.Core.Communication.Channels
{
	public class ChannelEventArgs : EventArgs
	{
		public ChannelEventArgs(IMessageEnvelope message)
		{
			Message = message;
		}

		public IMessageEnvelope Message { get; private set; }
	}
}
