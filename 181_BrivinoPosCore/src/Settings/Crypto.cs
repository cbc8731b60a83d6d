/*
 * Encrypts and decrypts strings with AES, using a key derived from a shared secret and a salt
 * through Rfc2898DeriveBytes (PBKDF2). The output is Base64 of a 4-byte IV length, then the IV,
 * then the ciphertext, and decryption reads back that same layout. Decryption does not throw on
 * malformed or undecryptable text: any failure returns the input unchanged. The two-argument
 * DecryptStringAes uses that to detect failure by equality and retry with OldSalt, and text that
 * was never encrypted passes through as is.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Brivino.Pos.Core.Settings
{
    public static class Crypto
    {
        private static readonly byte[] Salt = System.Text.Encoding.ASCII.GetBytes("SALT_PLACEHOLDER");
        /// <summary>
        /// Tried only when decrypting with Salt returned the input unchanged.
        /// </summary>
        private static readonly byte[] OldSalt = System.Text.Encoding.ASCII.GetBytes("OLD_SALT_PLACEHOLDER");

        public static string EncryptStringAes(string plainText, string sharedSecret)
        {
            return EncryptStringAes(plainText, sharedSecret, Salt);
        }

        public static string EncryptStringAes(string plainText, string sharedSecret, byte[] salt)
        {
            // Null or empty text is returned as is, so null stays null and empty stays empty.
            if(string.IsNullOrEmpty(plainText))
            {
                return plainText;
            }

            // An empty secret also throws ArgumentNullException, not ArgumentException.
            if(string.IsNullOrEmpty(sharedSecret))
            {
                throw new ArgumentNullException(nameof(sharedSecret));
            }

            string encryptedString = null;
            Aes aesAlgorithm = null;
            CryptoStream cs = null;
            try
            {
                var key = new Rfc2898DeriveBytes(sharedSecret, salt);
                aesAlgorithm = new AesManaged();
                // AesManaged defaults to a 256-bit key, so KeySize / 8 asks the derivation for 32
                // bytes. The IV is the random one AesManaged generates, so encrypting the same
                // text twice gives different output.
                aesAlgorithm.Key = key.GetBytes(aesAlgorithm.KeySize / 8);

                ICryptoTransform encryptor = aesAlgorithm.CreateEncryptor(aesAlgorithm.Key, aesAlgorithm.IV);

                using(var ms = new MemoryStream())
                {
                    // The IV length is written as 4 bytes in machine byte order, for example 16
                    // for AES's 128-bit block, so that ReadByteArray knows how many IV bytes
                    // follow.
                    ms.Write(BitConverter.GetBytes(aesAlgorithm.IV.Length), 0, 4);
                    ms.Write(aesAlgorithm.IV, 0, aesAlgorithm.IV.Length);

                    cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);
                    using(var sw = new StreamWriter(cs))
                    {
                        sw.Write(plainText);
                    }

                    // This runs after the writer is disposed, because disposing it disposes the
                    // CryptoStream, which writes the final padded block. MemoryStream.ToArray
                    // still works after the stream is closed.
                    encryptedString = Convert.ToBase64String(ms.ToArray());
                }
            }
            finally
            {
                cs?.Dispose();
                aesAlgorithm?.Clear();
            }
            return encryptedString;
        }

        public static string DecryptStringAes(string cipherText, string sharedSecret)
        {
            var decryptStringAes = DecryptStringAes(cipherText, sharedSecret, Salt);
            // Equality with the input means the first attempt failed or produced the same text, so
            // the OldSalt attempt follows. If that also fails, the input comes back unchanged.
            if(decryptStringAes == cipherText)
            {
                decryptStringAes = DecryptStringAes(cipherText, sharedSecret, OldSalt);
            }
            return decryptStringAes;
        }

        public static string DecryptStringAes(string cipherText, string sharedSecret, byte[] salt)
        {
            // Null or empty input is returned before the secret is checked, so an empty secret
            // does not throw here.
            if(string.IsNullOrEmpty(cipherText))
            {
                return cipherText;
            }

            if(string.IsNullOrEmpty(sharedSecret))
            {
                throw new ArgumentNullException(nameof(sharedSecret));
            }

            AesManaged aesAlgorithm = null;
            string decryptedString = null;
            CryptoStream cryptoStream = null;
            try
            {
                var key = new Rfc2898DeriveBytes(sharedSecret, salt);
                // Convert.FromBase64String throws on text that is not Base64, such as plain
                // unencrypted text, and that exception lands in the catch below.
                using(var msDecrypt = new MemoryStream(Convert.FromBase64String(cipherText)))
                {
                    aesAlgorithm = new AesManaged();
                    aesAlgorithm.Key = key.GetBytes(aesAlgorithm.KeySize / 8);
                    // Reads the length prefix and IV written by the encrypting overload. A short
                    // stream raises CryptoException, which the catch below also turns into
                    // returning the input.
                    aesAlgorithm.IV = ReadByteArray(msDecrypt);

                    ICryptoTransform decryptor = aesAlgorithm.CreateDecryptor(aesAlgorithm.Key, aesAlgorithm.IV);
                    cryptoStream = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
                    using(var srDecrypt = new StreamReader(cryptoStream))
                    {
                        decryptedString = srDecrypt.ReadToEnd();
                    }
                }
            }
            catch
            {
                //string could not be decrypted, returning original string
                decryptedString = cipherText;
            }
            finally
            {
                cryptoStream?.Clear();
                aesAlgorithm?.Clear();
            }
            return decryptedString;
        }

        /// <summary>
        /// Reads an int length in BitConverter's byte order, then exactly that many bytes. A single
        /// Read that returns fewer bytes counts as a malformed stream.
        /// </summary>
        private static byte[] ReadByteArray(Stream s)
        {
            var rawLength = new byte[sizeof(int)];

            if(s.Read(rawLength, 0, rawLength.Length) != rawLength.Length)
            {
                throw new CryptoException("Stream did not contain properly formatted byte array");
            }

            var buffer = new byte[BitConverter.ToInt32(rawLength, 0)];

            if(s.Read(buffer, 0, buffer.Length) != buffer.Length)
            {
                throw new CryptoException("Did not read byte array properly");
            }

            return buffer;
        }
    }
}
