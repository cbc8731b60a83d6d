/*
 * Envelope stamped Network by its two-argument constructor, which routes it to channels registered
 * with type Network, such as UdpHandler. It is also the type FromByteArray deserializes into, and
 * ToString shows only the body's Content.
 */
using UpdateManager.Core.Communication.Channels;
using UpdateManager.Core.Communication.Messages;
using System;

namespace UpdateManager.Core.Communication.Envelopes
{
    [Serializable]
    public class NetworkEnvelope : IMessageEnvelope
    {
        public NetworkEnvelope() { }

        public NetworkEnvelope(IMessageBody body, Type messageBodyType)
        {
            Body = body;
            MessageBodyType = messageBodyType;
            Stamp = EChannelType.Network;
        }

        public IMessageBody Body { get; set; }

        public Type MessageBodyType { get; set; }

        public EChannelType Stamp { get; set; }

        public override string ToString()
        {
            return $"{Body.Content}";
        }
    }
}
