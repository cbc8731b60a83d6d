/*
 * Computes MD5 digests of a file's bytes or of a string's UTF-8 bytes and returns them as Base64
 * text.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace BRIVINO.eServices.DigitalHighway.Utilities
{
    public static class MD5Hash
    {
        public static string ComputeHashFromExe(string filePath)
        {
            if (File.Exists(filePath))
            {
                FileStream stream   = new FileStream( filePath, FileMode.Open, FileAccess.Read );
                byte[] hash         = MD5.Create().ComputeHash(stream);
                stream.Close();

                return Convert.ToBase64String(hash);
            }
            else
            {
                // A missing file returns this message text instead of throwing, so callers
                // comparing hashes cannot treat every result as a digest.
                return "ERROR: File Not Found.";
            }
        }

        public static string ComputeHashFromString(string hashValue)
        {
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(hashValue));
            return Convert.ToBase64String(hash);
        }
    }
}
