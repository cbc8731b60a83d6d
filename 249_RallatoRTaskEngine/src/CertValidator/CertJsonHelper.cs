/*
 * Converts between JSON text and objects through one shared JavaScriptSerializer; FromString is an
 * extension on string that deserializes into the requested type.
 */
using System.Web.Script.Serialization;
namespace CertValidator
{
    internal static class CertJsonHelper
    {
        static JavaScriptSerializer serializer = new JavaScriptSerializer();

        internal static T FromString<T>(this string jsonText)
        {
            var result = serializer.Deserialize<T>(jsonText);

            return result;
        }
        internal static string ToJson(object o)
        {
            return serializer.Serialize(o);
        }
    }
}
