using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Logging;
using Newtonsoft.Json;
using System;
using System.Text;

namespace UpdateManager.Core.Communication.Envelopes
{
    public sealed class MessageEnvelopeHelper
    {
        private MessageEnvelopeHelper()
        {
        }

        public static byte[] GetByteArray(IMessageEnvelope message)
        {
            return GetByteArray(message, null);
        }

        public static byte[] GetByteArray(IMessageEnvelope message, LogManager logger)
        {
            byte[] data = null;

            try
            {
                if (message != null)
                {
                    var settings = new JsonSerializerSettings()
                    {
                        TypeNameHandling = TypeNameHandling.All
                    };

                    var str = JsonConvert.SerializeObject(message, settings);
                    data = Encoding.UTF8.GetBytes(str);
                }
            }
            catch (Exception e)
            {
                logger?.Log("Error--ProcessHelper:" + e.Message + "-" + e.StackTrace, false);
            }

            return data;
        }

        public static IMessageEnvelope FromByteArray(byte[] data)
        {
            return FromByteArray(data, null);
        }

        public static IMessageEnvelope FromByteArray(byte[] data, LogManager logger)
        {
            IMessageEnvelope message = null;

            try
            {
                if (data != null)
                {
                    var str = Encoding.UTF8.GetString(data);
                    var settings = new JsonSerializerSettings()
                    {
                        TypeNameHandling = TypeNameHandling.All
                    };

                    message = JsonConvert.DeserializeObject<NetworkEnvelope>(str, settings);
                }
            }
            catch (Exception e)
            {
                logger?.Log("Error--ProcessHelper:" + e.Message + "-" + e.StackTrace, false);
            }

            return message;
        }
    }
}
