/*
 * Wraps Json.NET for converting objects to and from JSON text. Serialising omits null properties,
 * turns a null object into null, and logs and swallows errors.
 */
using System;
using Newtonsoft.Json;

namespace Rallato.BridaTo.BraroTix.WebDataClasses
{

    public class SerializeData
    {

        public static string SerializeObject<T>(T obj)
        {
            try
            {
                // A null object skips serialisation and returns null. Any exception is logged with
                // its details and also yields null.
                return obj == null ? null : JsonConvert.SerializeObject(obj, JsonSerializeSettings());
            }
            catch (Exception exception)
            {
                WebSyncLogging.LogWebSync("Unable to serialize data " + exception, false);
                return null;
            }
        }

        private static JsonSerializerSettings JsonSerializeSettings()
        {
            return new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };
        }

        public static T DeserializeObject<T>(string obj)
        {
            // There is no try/catch here, so malformed JSON throws to the caller, unlike
            // SerializeObject.
            return JsonConvert.DeserializeObject<T>(obj);
        }
    }
}
