/*
 * Encrypts a string with an RSA public key through the Chilkat library and returns the ciphertext
 * as base64. QuickBillService uses this kind of IEncrypt implementation for the credential fields
 * it encrypts before sending.
 */
using Chilkat;
using Pelnero.BillingStatements.Settings;

namespace Pelnero.BillingStatements.DataAccess
{
    public class EncryptRsa : IEncrypt
    {
        public string Data(string publicKey, string value)
        {
            var key = new Chilkat.PublicKey();
            key.LoadFromString(publicKey);
            var encryptor = new Rsa();
            encryptor.UnlockComponent("CHILKAT_UNLOCK_CODE");
            encryptor.EncodingMode = "base64";
            encryptor.ImportPublicKeyObj(key);
            return encryptor.EncryptStringENC(value, false);
        }
    }
}
