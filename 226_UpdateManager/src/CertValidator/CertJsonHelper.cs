/*
 * Thin wrapper over one shared JavaScriptSerializer that turns JSON text into a typed object and
 * any object back into JSON text.
 */
namespace CertValidator
{
    static class CertJsonHelper
    {
        static System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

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
