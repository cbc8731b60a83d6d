/*
 * Verifies RSA signatures over byte arrays with SHA-256 against one public key. The key is loaded
 * into a shared provider on the first VerifyData call.
 */
using System.IO;
using System.Security.Cryptography;

namespace CertValidator
{
    static class CertEncryptionHelper
    {
        private static readonly SHA256 hashAlgorithem = SHA256.Create();

        private static readonly RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();

        private static readonly string publicKey = "<RSAKeyValue><Modulus>tAikRtD0qCXZq6clJMXk3rmLGznplT4MLOYGRUsFTLCin98NLUK83MbHLKxAcsPjDEtdETur/f4lE+J8FXfmPbQK8dpCo3rOwqg0jZi16UgAZ25Y9TviHFULRMsadHX7LHHA/ipHjmuXTq+Gt9F5hqlyTvwiaMDE/2Kd5gRmEbU=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        private static bool initialized = false;

        private static void InitializeRSA()
        {
            if (!initialized)
            {
                // The flag is set only after the key loads, so if FromXmlString throws, the next
                // call tries to load it again.
                rsa.FromXmlString(publicKey);
                initialized = true;
            }
        }

        public static bool VerifyData(byte[] dataToVerify, byte[] signature)
        {
            InitializeRSA();

            return rsa.VerifyData(dataToVerify, hashAlgorithem, signature);
        }
    }
}
