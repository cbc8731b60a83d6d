/*
 * Turns JSON text into typed objects and objects into JSON text, both through one shared
 * JavaScriptSerializer with default settings.
 */
using System.Web.Script.Serialization;

namespace CertValidator
{
    static class CertJsonHelper
    {
        private static JavaScriptSerializer serializer = new JavaScriptSerializer();

        internal static T FromString<T>(string jsonText)
        {
            return serializer.Deserialize<T>(jsonText);
        }
        internal static string ToJson(object o)
        {
            return serializer.Serialize(o);
        }
    }
}
