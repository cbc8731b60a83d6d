using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text;

namespace Rallato.Common.Helpers
{
    /// <summary>
    /// Class represent a Helper with methods for converting .net object 
    /// => json =>  .net object
    /// </summary>
    public static class JsonHelper
    {
        private const string ParseJsonErrorMessageFormat = "[T]Unable to parse json string : {0}";

        private static JsonSerializer jsonSerializer;
        /// <summary>
        /// The serializer is created lazily and shared by all callers. The null check has no lock,
        /// so two threads starting at once may each build an instance.
        /// </summary>
        private static JsonSerializer JsonSerializer
        {
            get
            {
                if (jsonSerializer == null)
                {
                    jsonSerializer = new JsonSerializer();
                    // MaxDepth matches the library's default limit, so deeply nested JSON is
                    // rejected for its depth.
                    jsonSerializer.MaxDepth = 64;
                }

                return jsonSerializer;
            }
        }

        /// <summary>
        /// Creates .NET object from json string. If unable to parse return null.
        /// </summary>
        /// <param name="type">The object type.</param>
        /// <param name="convertMe">The convert me.</param>
        /// <returns></returns>
        public static object FromString(Type type, string convertMe)
        {
            try
            {
                // Looks up the one-parameter generic overload by name and calls it for a runtime
                // Type. Parse failures inside it already return default, so null comes back from
                // this catch only when reflection itself fails.
                return typeof(JsonHelper)
                    .GetMethod("FromString", new Type[] { typeof(string) })
                    .MakeGenericMethod(type)
                    .Invoke(null, new object[] { convertMe });
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ParseJsonErrorMessageFormat, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Creates .NET object from json string. If unable to parse return null.
        /// </summary>
        /// <typeparam name="T">The object type.</typeparam>
        /// <param name="convertMe">The Json string.</param>
        /// <returns></returns>
        public static T FromString<T>(string convertMe)
        {
            T messageBodyObject;
            messageBodyObject = default(T);

            try
            {
                using (StringReader sr = new StringReader(convertMe))
                {
                    using (JsonTextReader objReader = new JsonTextReader(sr))
                    {
                        // Deserialization errors are swallowed and the method returns default(T).
                        // A value type then comes back as 0 or false, so it cannot be told apart
                        // from a real zero.
                        messageBodyObject = JsonSerializer.Deserialize<T>(objReader);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ParseJsonErrorMessageFormat, ex.Message);
            }

            return messageBodyObject;
        }

        /// <summary>
        /// Creates the json string from .NET object.
        /// </summary>
        /// <param name="convertMe"></param>
        public static string ToJson(object convertMe)
        {
            var sb = new StringBuilder();
            using (StringWriter sw = new StringWriter(sb))
            {
                using (JsonTextWriter objWriter = new JsonTextWriter(sw))
                {
                    JsonSerializer.Serialize(objWriter, convertMe);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Each key goes one level deeper: the value found under a key is parsed again as an
        /// object. A missing key, a non-object value or invalid JSON gives an empty string.
        /// </summary>
        public static string ExtractNode(string messageBody, params string[] keys)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(messageBody))
                    return string.Empty;

                foreach (var key in keys)
                {
                    messageBody = JObject.Parse(messageBody).GetValue(key)?.ToString() ?? string.Empty;
                }

            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Unable to parse node from json string : " + ex.Message);
                messageBody = string.Empty;
            }

            return messageBody;
        }

        public static string ToJsonIgnoreNull(object convertMe)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(convertMe,
                                      Newtonsoft.Json.Formatting.None,
                                      new Newtonsoft.Json.JsonSerializerSettings
                                      {
                                          NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore
                                      });
        }
    }
}
