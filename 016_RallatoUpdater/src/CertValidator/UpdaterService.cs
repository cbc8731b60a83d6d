/*
 * Provides JSON conversion through one shared serializer and RSA signature checks against a fixed
 * public key. VerifyData loads that key into a shared provider on first use, then checks the
 * signature over a SHA-256 hash of the data.
 */
using System.CodeDom.Compiler;
using System.Security.Cryptography;
using System.Web.Script.Serialization;


namespace CertValidator
{
    internal static class CertJsonHelper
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

namespace CertValidator
{
    internal static class CertEncryptionHelper
    {
        static bool initialized = false;
        static readonly SHA256 hashAlgorithem = SHA256.Create();
        static readonly RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();

        // Your public RSA key
        static readonly string publicKey =
            "<RSAKeyValue><Modulus>tAikRtD0qCXZq6clJMXk3rmLGznplT4MLOYGRUsFTLCin98NLUK83MbHLKxAcsPjDEtdETur/f4lE+J8FXfmPbQK8dpCo3rOwqg0jZi16UgAZ25Y9TviHFULRMsadHX7LHHA/ipHjmuXTq+Gt9F5hqlyTvwiaMDE/2Kd5gRmEbU=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        /// <summary>
        /// Loads the key only once; the flag keeps later calls from reloading it into the shared
        /// provider.
        /// </summary>
        static void InitializeRSA()
        {
            if (!initialized)
            {
                rsa.FromXmlString(publicKey);
                initialized = true;
            }
        }

        public static bool VerifyData(byte[] dataToVerify, byte[] signature)
        {
            InitializeRSA();
            // Returns false when the signature does not match the hashed data.
            return rsa.VerifyData(dataToVerify, hashAlgorithem, signature);
        }
    }
}
