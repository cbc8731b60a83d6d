/*
 * Converts envelopes to and from UTF-8 JSON bytes for the pipe and UDP channels. Serialization
 * writes .NET type names into the JSON so that bodies and envelope types can be rebuilt.
 * Deserialization reads those names back but resolves each one through EnvelopeTypeBinder, which
 * rejects any type outside an allowed set. Both directions return null on null input or on any
 * exception, and they log only when a LogManager is given.
 */
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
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
                    // TypeNameHandling.All writes a $type entry for every object, which the
                    // reading side needs to rebuild interface-typed properties such as Body.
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
                        TypeNameHandling = TypeNameHandling.All,
                        SerializationBinder = new EnvelopeTypeBinder()
                    };

                    // The $type names in the text decide the concrete types. A rejected name
                    // throws inside Json.NET, is caught below and yields null.
                    message = JsonConvert.DeserializeObject<NetworkEnvelope>(str, settings);
                }
            }
            catch (Exception e)
            {
                logger?.Log("Error--ProcessHelper:" + e.Message + "-" + e.StackTrace, false);
            }

            return message;
        }

        private sealed class EnvelopeTypeBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = base.BindToType(assemblyName, typeName);
                // Unknown or unlisted types throw, which aborts the whole deserialization rather
                // than skipping just that value.
                if (type == null || !IsAllowed(type))
                {
                    throw new JsonSerializationException("Type not permitted: " + typeName);
                }

                return type;
            }

            /// <summary>
            /// Checks arrays by their element type, and generic types by every type argument plus
            /// the open definition. For example, Dictionary&lt;string, int&gt; passes: string and
            /// int are allowed, and Dictionary&lt;,&gt; lies in System.Collections.Generic.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }

                if (type.IsGenericType)
                {
                    foreach (var arg in type.GetGenericArguments())
                    {
                        if (!IsAllowed(arg))
                        {
                            return false;
                        }
                    }

                    type = type.GetGenericTypeDefinition();
                }

                if (type.Assembly == typeof(NetworkEnvelope).Assembly)
                {
                    return true;
                }

                // Outside the envelope's assembly, only primitives, string, decimal, DateTime,
                // TimeSpan, Guid, open Nullable<> and System.Collections.Generic types are
                // accepted.
                return type.IsPrimitive || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid)
                    || type == typeof(Nullable<>) || type.Namespace == "System.Collections.Generic";
            }
        }
    }
}
