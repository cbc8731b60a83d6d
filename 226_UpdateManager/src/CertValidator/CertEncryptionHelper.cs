/*
 * Verifies RSA signatures over byte data against one embedded public key, hashing the data with
 * SHA-256. The shared RSA provider is loaded with that key lazily on the first VerifyData call, so
 * callers need no setup step.
 */
using System.Security.Cryptography;

namespace CertValidator
{
    static class CertEncryptionHelper
    {

        static bool initialized = false;
        private static readonly SHA256 hashAlgorithem = SHA256.Create();
        private static readonly RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();

        // this is the public key we use to validate the signature
        const string publicKey = @"<RSAKeyValue><Modulus>tAikRtD0qCXZq6clJMXk3rmLGznplT4MLOYGRUsFTLCin98NLUK83MbHLKxAcsPjDEtdETur/f4lE+J8FXfmPbQK8dpCo3rOwqg0jZi16UgAZ25Y9TviHFULRMsadHX7LHHA/ipHjmuXTq+Gt9F5hqlyTvwiaMDE/2Kd5gRmEbU=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        private static void InitializeRSA()
        {
            // The key is imported only once; later calls skip re-reading the XML because the
            // initialized flag is already set.
            if (!initialized)
            {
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
