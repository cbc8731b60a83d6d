using System.Security.Cryptography;

namespace CertValidator;

/// <summary>
/// Static class to hold the Public key for informational signatures.<br />
/// This uses a SHA256 hash algorithm.  Input data is first hashed and then encrypted with the public key.
/// </summary>
internal static class CertEncryptionHelper
{
    private static bool initialized;

    //Generates a key value using a SHA256 hash algorithm.
    private static readonly SHA256 hashAlgorithem = SHA256.Create();

    //The actual cryptography class.
    private static readonly RSACryptoServiceProvider rsa = new()
    {
    };

    /// <summary>
    /// This is the public key to validate the signature.  This will only validate the signature.
    /// Private keys must be used to sign and are Not included.
    /// </summary>
    private static readonly string publicKey = "<RSAKeyValue><Modulus>tAikRtD0qCXZq6clJMXk3rmLGznplT4MLOYGRUsFTLCin98NLUK83MbHLKxAcsPjDEtdETur/f4lE+J8FXfmPbQK8dpCo3rOwqg0jZi16UgAZ25Y9TviHFULRMsadHX7LHHA/ipHjmuXTq+Gt9F5hqlyTvwiaMDE/2Kd5gRmEbU=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

    private static void InitializeRSA()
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
        return rsa.VerifyData(dataToVerify, hashAlgorithem, signature);
    }
}
