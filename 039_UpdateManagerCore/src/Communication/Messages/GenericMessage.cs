/*
 * Message body carrying a typed value. The one-argument constructor uses the value's ToString as
 * Content, so 42 gives "42", and a null reference value cannot be passed there.
 */
using UpdateManager.Core.Communication.Envelopes;
using System;

namespace UpdateManager.Core.Communication.Messages
{
    [Serializable]
    public class GenericMessage<T> : IMessageBody
    {
        public GenericMessage()
        {
        }

        public GenericMessage(T data)
        {
            Content = data.ToString();
            Data = data;
        }

        public GenericMessage(T data, string content)
        {
            Content = content;
            Data = data;
        }

        public T Data { get; set; }

        public string Content { get; set; }
    }
}
