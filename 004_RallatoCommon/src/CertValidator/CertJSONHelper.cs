/*
 * Wraps one shared JavaScriptSerializer for turning Cert.db JSON into objects and back. FromString
 * is also used to unwrap a JSON string literal into its inner text.
 */
using System.Web.Script.Serialization;

namespace CertValidator
{
    internal static class CertJsonHelper
    {
        private static System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

        internal static T FromString<T>( string jsonText )
        {
            return serializer.Deserialize<T>( jsonText );
        }

        internal static string ToJson( object o )
        {
            return serializer.Serialize( o );
        }
    }
}
