/*
 * Event data for a message routed through BaseProxyMessage. The constructor's text becomes
 * MessageContent and its title becomes MessageTitle, together with the message kind.
 */
using System;
using Rallato.Updater.MiscClasses;

namespace Rallato.Updater.Core.Proxy
{
    public class UpdateManagerMessageEventArgs : EventArgs
    {
        public UpdateManagerMessageEventArgs(string text, string title, EMessageTypes type)
        {
            MessageContent = text;
            MessageTitle = title;
            MessageType = type;
        }

        public string MessageContent { get; private set; }

        public string MessageTitle { get; private set; }

        public EMessageTypes MessageType { get; private set; }
    }
}
