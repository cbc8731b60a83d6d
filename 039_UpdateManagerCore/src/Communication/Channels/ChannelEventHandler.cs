/*
 * Defines the channel contract: a channel type, a unique name, a send-capability check, a send
 * method, and an event raised with the received message.
 */
using System;
using UpdateManager.Core.Communication.Messages;

namespace UpdateManager.Core.Communication.Channels
{
    public delegate void ChannelEventHandler(object sender, ChannelEventArgs e);

    public enum EChannelType
    {
        Internal,
        Pc,
        Network
    }

    public interface IChannelEntity : IDisposable
    {
        EChannelType Type { get; }
        String UniqueName { get; }
        Boolean CanSend();
        Boolean Send(IMessageEnvelope message);
        event ChannelEventHandler ChannelMessageReceived;
    }
}
