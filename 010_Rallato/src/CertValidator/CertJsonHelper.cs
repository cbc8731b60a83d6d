/*
 * Converts between objects and JSON text through one shared JavaScriptSerializer, which is used
 * for both directions.
 */
using System.Web.Script.Serialization;

namespace CertValidator
{
    static class CertJsonHelper
    {
        static JavaScriptSerializer serializer = new JavaScriptSerializer();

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
