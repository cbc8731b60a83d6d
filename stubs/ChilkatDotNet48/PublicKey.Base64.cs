// Stand-in for Chilkat's PublicKey.LoadBase64: takes a base64 DER public key; text that is not base64 is refused.
using System;

namespace Chilkat
{
    public partial class PublicKey
    {
        public bool LoadBase64(string keyStr)
        {
            try
            {
                Convert.FromBase64String(keyStr ?? string.Empty);
            }
            catch (FormatException)
            {
                return false;
            }
            return LoadFromString(keyStr);
        }
    }
}
