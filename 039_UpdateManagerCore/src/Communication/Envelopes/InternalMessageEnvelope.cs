/*
 * Envelope for messages kept within the process. The two-argument constructor stamps it Internal,
 * which MessageManager uses to pick both the target channels and the receive event.
 */
using UpdateManager.Core.Communication.Channels;
using UpdateManager.Core.Communication.Messages;
using System;

namespace UpdateManager.Core.Communication.Envelopes
{
	[Serializable]
	public class InternalMessageEnvelope : IMessageEnvelope
	{
		public InternalMessageEnvelope() { }

		public InternalMessageEnvelope(IMessageBody body, Type messageBodyType)
		{
			Body = body;
			MessageBodyType = messageBodyType;
			Stamp = EChannelType.Internal;
		}

		public IMessageBody Body { get; set; }

		public Type MessageBodyType { get; set; }

		public EChannelType Stamp { get; set; }

		public override string ToString()
		{
			return $"{Body}";
		}
	}
}
