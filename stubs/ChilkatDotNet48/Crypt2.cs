// Stand-in for Chilkat's Crypt2: hashes a string's UTF-8 bytes with the named algorithm and encodes the
// digest as hex or base64, handing on to System.Security.Cryptography.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Chilkat
{
    public class Crypt2
    {
        public string HashAlgorithm { get; set; } = "sha1";
        public string EncodingMode { get; set; } = "base64";

        public string HashStringENC(string str)
        {
            using (var algorithm = System.Security.Cryptography.HashAlgorithm.Create(HashAlgorithm.ToUpperInvariant()))
            {
                var digest = algorithm.ComputeHash(Encoding.UTF8.GetBytes(str ?? string.Empty));
                return string.Equals(EncodingMode, "hex", StringComparison.OrdinalIgnoreCase)
                    ? BitConverter.ToString(digest).Replace("-", string.Empty)
                    : Convert.ToBase64String(digest);
            }
        }
    }
}
