/*
 * Turns a text into a URL-safe RSA token: a Base64 public key embedded in the code is loaded into
 * Chilkat, the text is encrypted with it, and the Base64 ciphertext is URL-encoded and appended to
 * the given prefix. It returns false with an empty output when unlocking or key import fails.
 */
namespace DxConnectApi
{
    public class Encryption
    {
        private const string CHILKATRSAKEY_CRYPT = "CHILKAT_UNLOCK_CODE_PLACEHOLDER";

        public static bool EncryptURL(string prefixText, string textToEncrypt, out string outputBuf)
        {
            Chilkat.CkString pubExponentB64 = new Chilkat.CkString();
            Chilkat.PublicKey chilkatPublicKey = new Chilkat.PublicKey();
            Chilkat.Rsa rsaResult = new Chilkat.Rsa();

            outputBuf = string.Empty;

            pubExponentB64.append("MIIBIjANBgkqhkiG9w0BAQEFAAOCAQ8AMIIBCgKCAQEAheaxxbBNJbs9WA29Yrez5hJiGtGcKkbpVbZkP+AdH+mieu2iI0CXiJcNUaS2B6b5Rle6+MpbIEszgt5RPz42kJ6sxJl6TDeTDWmsO68MCWjAPaD2bQiJHiCN7mkpWj4DmSNNe6B36d4TdICunfzkKAId99voJddyY5dquav2iTDdLbbOTW5luTYpbLr5tUC/BADU+OTm3KUoLbOCpCuzcrOdyj69CWrZ3yBvHs0UpoYn7Is80uT24dHlYSqoorB8r3+yYhdejzbGcVixy2wm6wFBBqRaAl+cv8NVPtVJJmv9JGuezL3tHPA9Ri908PAcep2HUsbFUaKb5gzCi4M8JwIDAQAB");
            chilkatPublicKey.LoadBase64(pubExponentB64.ToString());

            if (rsaResult.UnlockComponent(CHILKATRSAKEY_CRYPT))
            {
                // Set encoding format.
                rsaResult.EncodingMode = "Base64";

                if (true == rsaResult.ImportPublicKeyObj(chilkatPublicKey))
                {
                    // false selects the public key for encryption, and the result comes back as
                    // Base64 because of EncodingMode.
                    string encryptedBuf = rsaResult.EncryptStringENC(textToEncrypt, false);

                    outputBuf = prefixText;

                    Chilkat.CkString tempStr = new Chilkat.CkString();
                    tempStr.append(encryptedBuf);
                    // URL encoding turns the Base64 characters +, / and = into percent escapes
                    // such as %2B, so the token survives inside a query string.
                    tempStr.urlEncode("utf-8"); // base64 encoded... never changes
                    outputBuf += tempStr.ToString();
                    return true;
                }
            }
            return false;
        }
    }
}
