/*
 * Provides an in-process channel that delivers each sent message straight back through its own
 * ChannelMessageReceived event. It always reports that it can send and that sending succeeded, and
 * it holds nothing that disposal needs to release.
 */
using System;
using System.Windows;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Utils;

namespace UpdateManager.Core.Communication.Channels.EventHandler
{
    public class MessageHandler : IChannelEntity
    {
        public MessageHandler(string uniqueName)
        {
            Type = EChannelType.Internal;
            UniqueName = uniqueName;
        }

        public bool CanSend()
        {
            return true;
        }

        public event ChannelEventHandler ChannelMessageReceived;

        public bool Send(IMessageEnvelope message)
        {
            // When a WPF Application exists, the event is raised through the Invoke extension and
            // the send is trace-logged. Otherwise it is raised directly on the calling thread.
            if (Application.Current != null)
            {
                this.Invoke(() => { OnChannelMessageReceived(new ChannelEventArgs(message)); });
                this.TraceLog(@"Send - " + message.Body.Content);
                return true;
            }

            OnChannelMessageReceived(new ChannelEventArgs(message));

            return true;
        }

        public EChannelType Type { get; protected set; }
        public string UniqueName { get; private set; }
        public void Dispose() { }

        protected virtual void OnChannelMessageReceived(ChannelEventArgs e)
        {
            // Logs every delivery; with no subscribers the message is dropped.
            this.TraceLog(@"Received - " + e.Message.Body?.ToString());
            if (ChannelMessageReceived != null)
            {
                ChannelMessageReceived(this, e);
            }
        }
    }
}
