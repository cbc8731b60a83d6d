/*
 * Envelope for named-pipe traffic that carries sender and receiver names. The four-argument
 * constructor stamps it Pc, so MessageManager sends it through pipe channels. ToString joins From
 * and the body's string form with a colon.
 */
using UpdateManager.Core.Communication.Channels;
using UpdateManager.Core.Communication.Messages;
using System;

namespace UpdateManager.Core.Communication.Envelopes
{
	[Serializable]
	public class PcMessageEnvelope : IMessageEnvelope
	{
		public PcMessageEnvelope()
		{

		}

		public PcMessageEnvelope(string from, string to, IMessageBody body, Type messageBodyType)
		{
			From = from;
			To = to;
			Body = body;
			MessageBodyType = messageBodyType;
			Stamp = EChannelType.Pc;
		}

		public string From { get; set; }
		public string To { get; set; }

		public IMessageBody Body { get; set; }

		public Type MessageBodyType { get; set; }

		public EChannelType Stamp { get; set; }


		public override string ToString()
		{
			return $"{From}:{Body}";
		}
	}
}
