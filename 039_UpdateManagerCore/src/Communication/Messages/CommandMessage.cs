/*
 * Message body naming a command, with either text content or an attached object and its type. The
 * object-carrying constructor puts the type's name in Content; for example, typeof(int) gives
 * "System.Int32".
 */
using UpdateManager.Core.Communication.Envelopes;
using System;

namespace UpdateManager.Core.Communication.Messages
{
    [Serializable]
    public class CommandMessage : IMessageBody
    {
        public CommandMessage()
        {
        }

        public CommandMessage(string command, string content)
        {
            Command = command;
            Content = content;
        }
        
        public CommandMessage(string command, object extraObject, Type objectType)
        {
            Command = command;
            ExtaObject = extraObject;
            ExtraObjectType = objectType;
            Content = objectType.ToString();
        }

        public string Command { get; set; }

        public object ExtaObject { get; set; }

        public Type ExtraObjectType { get; set; }

        public string Content { get; set; }
    }
}
