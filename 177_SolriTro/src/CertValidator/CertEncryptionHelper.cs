using System.Security.Cryptography;

namespace CertValidator
{
    /// <summary>
    /// Verifies signed data against the embedded RSA public key.
    /// </summary>
    internal static class CertEncryptionHelper
    {
        /// <summary>
        /// Lazy-load flag for the RSA key; it is not synchronized, so concurrent first calls may
        /// both import the same key.
        /// </summary>
        private static bool initialized = false;

        private static readonly SHA256 hashAlgorithem = SHA256.Create();

        /// <summary>
        /// Holds only the public key, so it can verify signatures but never produce them.
        /// </summary>
        private static readonly RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();

        private static readonly string publicKey = "<RSAKeyValue><Modulus>tAikRtD0qCXZq6clJMXk3rmLGznplT4MLOYGRUsFTLCin98NLUK83MbHLKxAcsPjDEtdETur/f4lE+J8FXfmPbQK8dpCo3rOwqg0jZi16UgAZ25Y9TviHFULRMsadHX7LHHA/ipHjmuXTq+Gt9F5hqlyTvwiaMDE/2Kd5gRmEbU=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        /// <summary>
        /// Verifies the signature of the given data.
        /// </summary>
        /// <param name="dataToVerify">The signed data.</param>
        /// <param name="signature">The signature to check.</param>
        /// <returns><c>True</c> if the signature is valid; otherwise <c>False</c>.</returns>
        public static bool VerifyData(byte[] dataToVerify, byte[] signature)
        {
            InitializeRSA();
            // The hash object selects SHA-256 as the digest the signature must have been computed
            // over.
            return rsa.VerifyData(dataToVerify, hashAlgorithem, signature);
        }

        private static void InitializeRSA()
        {
            if (!initialized)
            {
                // Imports the modulus and exponent from the XML form before the first
                // verification.
                rsa.FromXmlString(publicKey);
                initialized = true;
            }
        }
    }
}
