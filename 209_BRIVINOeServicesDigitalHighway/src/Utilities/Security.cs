/*
 * Wraps Rijndael encryption for byte arrays, strings and files, deriving the key and IV from a
 * password with PasswordDeriveBytes. The string methods encode text as UTF-16, encrypt it through
 * the byte-array overloads and carry ciphertext as Base64. The file methods stream data through a
 * CryptoStream in 4096-byte chunks. Each overload takes a 32-byte key and then a 16-byte IV from a
 * new PasswordDeriveBytes built with the same salt, so a given password yields the same pair in
 * both directions.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace BRIVINO.eServices.DigitalHighway.Utilities 
{
    public class Security 
    {
        #region encryption methods + decryption methods

        #region byte[] methods

        // Encrypts
        public static byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV  = IV;
            CryptoStream cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            // Closing the CryptoStream writes the final padded block into the MemoryStream;
            // reading it earlier would miss that block.
            cs.Close();
            byte[] encryptedData = ms.ToArray();
            return encryptedData;
        }

        // Decrypts
        public static byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            // A wrong key or damaged data shows up as a CryptographicException when Close checks
            // the padding.
            CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(cipherData, 0, cipherData.Length);
            cs.Close();
            byte[] decryptedData = ms.ToArray();
            return decryptedData;
        }

        #endregion

        #region string methods

        // Encrypts
        public static string Encrypt(string clearText, string Password)
        {
            // Empty text returns empty without being encrypted, which is what lets the string
            // Decrypt and the settings readers treat empty as unset.
            if (clearText == string.Empty) return string.Empty;

            byte[] clearBytes =
              System.Text.Encoding.Unicode.GetBytes(clearText);

            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
              new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
    0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00});

            // The key bytes must be taken before the IV bytes, because PasswordDeriveBytes returns
            // successive output; swapping the calls would produce a pair the Decrypt overloads
            // cannot reverse.
            byte[] encryptedData = Encrypt(clearBytes,
                     pdb.GetBytes(32), pdb.GetBytes(16));

            return Convert.ToBase64String(encryptedData);
        }

        /// <summary>
        /// Unlike the string overload, this one encrypts empty input too, producing one padded
        /// block.
        /// </summary>
        public static byte[] Encrypt(byte[] clearData, string Password)
        {
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
              new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
    0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00});

            byte[] encryptedData = Encrypt(clearData,
                     pdb.GetBytes(32), pdb.GetBytes(16));

            return encryptedData;
        }

        // Decrypts
        public static string Decrypt(string cipherText, string Password)
        {
            if (cipherText == string.Empty) return string.Empty;

            // Input that is not valid Base64 throws here; CommandSettings relies on such a throw
            // to fall back to unencrypted text.
            byte[] cipherBytes = Convert.FromBase64String(cipherText);

            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
              new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
    0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00});

            byte[] decryptedData = Decrypt(cipherBytes,
                     pdb.GetBytes(32), pdb.GetBytes(16));

            // Decoded as UTF-16 to match the encoding Encrypt used.
            return System.Text.Encoding.Unicode.GetString(decryptedData);
        }

        public static byte[] Decrypt(byte[] cipherData, string Password)
        {
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
              new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
    0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00});

            byte[] decryptedData = Decrypt(cipherData,
                     pdb.GetBytes(32), pdb.GetBytes(16));

            return decryptedData;
        }

        #endregion

        #region file methods

        // Encrypts a file using Rijndael algorithm
        public static void Encrypt(string fileIn,
            string fileOut, string Password)
        {
            FileStream fin = new FileStream(fileIn, FileMode.Open,
              FileAccess.Read);
            FileStream fout = new FileStream(fileOut,
              FileMode.Create, FileAccess.Write);

            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
              new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
    0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00});

            Rijndael alg = Rijndael.Create();
            alg.Key = pdb.GetBytes(32);
            alg.IV = pdb.GetBytes(16);

            CryptoStream cs = new CryptoStream(fout,
              alg.CreateEncryptor(), CryptoStreamMode.Write);

            int bufferLen = 4096;

            byte[] buffer = new byte[bufferLen];
            int bytesRead;

            do
            {
                // The loop ends when Read returns 0. The last Write then writes zero bytes, and
                // Close adds the padding.
                bytesRead = fin.Read(buffer, 0, bufferLen);
                cs.Write(buffer, 0, bytesRead);
            } while (bytesRead != 0);

            // Closing cs also closes fout, which it wraps; fin is closed separately.
            cs.Close();
            fin.Close();
        }

        // Decrypts a file using Rijndael algorithm
        public static void Decrypt(string fileIn,
            string fileOut, string Password)
        {
            FileStream fin = new FileStream(fileIn, FileMode.Open,
               FileAccess.Read);
            FileStream fout = new FileStream(fileOut,
               FileMode.Create, FileAccess.Write);

            PasswordDeriveBytes pdb = new PasswordDeriveBytes(Password,
              new byte[] {0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
    0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00});

            Rijndael alg = Rijndael.Create();
            alg.Key = pdb.GetBytes(32);
            alg.IV = pdb.GetBytes(16);

            CryptoStream cs = new CryptoStream(fout,
              alg.CreateDecryptor(), CryptoStreamMode.Write);

            int bufferLen = 4096;

            byte[] buffer = new byte[bufferLen];
            int bytesRead;

            do
            {
                bytesRead = fin.Read(buffer, 0, bufferLen);
                cs.Write(buffer, 0, bytesRead);
            } while (bytesRead != 0);

            // Closing writes the final decrypted block to fileOut and checks the padding, so a
            // wrong password throws here.
            cs.Close();
            fin.Close();
        }

        #endregion

        #endregion encryption methods + decryption methods
    }
}
