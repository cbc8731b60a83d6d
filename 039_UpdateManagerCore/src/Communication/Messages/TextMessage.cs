/*
 * Message body that holds only a text Content string, set by the constructor or the property.
 */
using UpdateManager.Core.Communication.Envelopes;
using System;

namespace UpdateManager.Core.Communication.Messages
{
    [Serializable]
    public class TextMessage : IMessageBody
    {
        public TextMessage()
        {
        }

        public TextMessage(string content)
        {
            Content = content;
        }

        public string Content { get; set; }
    }
}
