// Stand-in for Chilkat's Rsa. Chilkat's components work only once unlocked with a purchased code; no
// code is valid for this stand-in, so UnlockComponent refuses and encryption then fails (null), as a
// locked component's does.
namespace Chilkat
{
    public class Rsa
    {
        private bool unlocked;

        public string EncodingMode { get; set; } = "base64";

        public bool UnlockComponent(string unlockCode)
        {
            unlocked = false;
            return unlocked;
        }

        public bool ImportPublicKeyObj(PublicKey publicKey)
        {
            return publicKey != null && publicKey.KeyString != null;
        }

        public string EncryptStringENC(string str, bool bUsePrivateKey)
        {
            return null;
        }
    }
}
