/*
 * Verifies a signature over byte data with an embedded RSA public key and SHA-256. The key is
 * loaded into one shared provider on first use.
 */
namespace CertValidator
{
    using System.Security.Cryptography;

    static class CertEncryptionHelper
    {
        private static bool initialized = false;
        private static readonly SHA256 hashAlgorithem = SHA256.Create();
        private static readonly RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();

        private static readonly string publicKey =
            "<RSAKeyValue><Modulus>" +
            "tAikRtD0qCXZq6clJMXk3rmLGznplT4MLOYGRUsFTLCin98NLUK83MbHLKxAcsPjDEtdETur/f4lE+J8FXfmPbQK8dpCo3rOwqg0jZi16UgAZ25Y9" +
            "TviHFULRMsadHX7LHHA/ipHjmuXTq+Gt9F5hqlyTvwiaMDE/2Kd5gRmEbU=" +
            "</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        private static void InitializeRSA()
        {
            // The flag makes the XML key parse run only on the first call.
            if (!initialized)
            {
                rsa.FromXmlString(publicKey);
                initialized = true;
            }
        }

        public static bool VerifyData(byte[] dataToVerify, byte[] signature)
        {
            InitializeRSA();

            // Returns false when the signature does not match the SHA-256 hash of the data under
            // the public key.
            return rsa.VerifyData(dataToVerify, hashAlgorithem, signature);
        }
    }
}
