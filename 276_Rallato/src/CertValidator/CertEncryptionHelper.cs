/*
 * Checks data against an RSA signature using a hash-based check with an embedded public key.
 * VerifyData first makes sure the shared provider has that key loaded, then hands the check to it,
 * so callers need no setup step.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;
namespace CertValidator
{
    internal static class CertEncryptionHelper
    {
        /// <summary>
        /// Loads the XML key into the shared provider on the first call only; the flag keeps later
        /// calls from parsing it again.
        /// </summary>
        private static void InitializeRSA()
        {
            if (!initialized)
            {
                rsa.FromXmlString(publicKey);
                initialized = true;
            }
        }

        private static bool initialized = false;
        private static readonly System.Security.Cryptography.SHA256 hashAlgorithem = System.Security.Cryptography.SHA256.Create();
        private static readonly System.Security.Cryptography.RSACryptoServiceProvider rsa = new System.Security.Cryptography.RSACryptoServiceProvider();
        /// <summary>
        /// RSA public key in XML form, holding only modulus and exponent, so it can check
        /// signatures but not create them.
        /// </summary>
        private static readonly string publicKey = "<RSAKeyValue><Modulus>tAikRtD0qCXZq6clJMXk3rmLGznplT4MLOYGRUsFTLCin98NLUK83MbHLKxAcsPjDEtdETur/f4lE+J8FXfmPbQK8dpCo3rOwqg0jZi16UgAZ25Y9TviHFULRMsadHX7LHHA/ipHjmuXTq+Gt9F5hqlyTvwiaMDE/2Kd5gRmEbU=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        /// <summary>
        /// Returns true only when the signature matches a SHA-256 hash of dataToVerify under the
        /// embedded key.
        /// </summary>
        public static bool VerifyData(byte[] dataToVerify, byte[] signature)
        {
            InitializeRSA();
            return rsa.VerifyData(dataToVerify, hashAlgorithem, signature);
        }
    }
}
