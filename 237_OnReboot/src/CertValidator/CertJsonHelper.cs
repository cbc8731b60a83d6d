/*
 * Wraps one shared JavaScriptSerializer to turn JSON text into typed objects and objects back into
 * JSON text.
 */
namespace CertValidator
{
    using System.Web.Script.Serialization;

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
