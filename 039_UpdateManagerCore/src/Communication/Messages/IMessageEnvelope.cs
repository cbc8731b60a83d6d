/*
 * Describes a message envelope: its body, the body's runtime type, and the channel-type stamp.
 */
using System;
using UpdateManager.Core.Communication.Channels;
using UpdateManager.Core.Communication.Envelopes;

namespace UpdateManager.Core.Communication.Messages
{
    public interface IMessageEnvelope
    {
        IMessageBody Body { get; }
        Type MessageBodyType { get; }
        EChannelType Stamp { get; }
    }
}
