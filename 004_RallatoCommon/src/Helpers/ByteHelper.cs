/*
 * Converts hyphen-separated hex text to bytes, and wraps byte arrays in GZip compression and
 * decompression through in-memory streams.
 */
#region

using System;
using System.IO;
using System.IO.Compression;

#endregion

namespace Rallato.Common.Helpers
{
    public static class ByteHelper
    {
        /// <summary>
        /// Each hyphen-separated piece is parsed as base 16, so "0A-FF" gives the two bytes 10 and
        /// 255; the number of pieces sets the array length.
        /// </summary>
        public static byte[] ConvertBitString(string bitString)
        {
            var split = bitString.Split('-');
            var bytes = new byte[split.Length];
            for (int i = 0; i < split.Length; i++)
            {
                bytes[i] = Convert.ToByte(split[i], 16);
            }

            return bytes;
        }

        public static byte[] Compress(this byte[] data)
        {
            using (var uncompressedStream = new MemoryStream(data))
            {
                using (var compressedStream = new MemoryStream())
                {
                    using (var deflateStream = new GZipStream(compressedStream, CompressionMode.Compress))
                    {
                        // The GZip stream is closed by its using block before ToArray runs, and
                        // closing it writes its remaining data and trailer into the output stream;
                        // reading the array inside that block would give an incomplete result.
                        uncompressedStream.CopyTo(deflateStream);
                    }

                    return compressedStream.ToArray();
                }
            }
        }

        public static byte[] Decompress(this byte[] data)
        {
            const int count = 4096;
            var buffer = new byte[count];
            using (var compressedStream = new MemoryStream(data))
            {
                using (var deflateStream = new GZipStream(compressedStream, CompressionMode.Decompress))
                {
                    using (var uncompressedStream = new MemoryStream())
                    {
                        int readed;
                        do
                        {
                            // Reads up to 4096 decompressed bytes at a time until Read returns 0
                            // at the end of the compressed input.
                            readed = deflateStream.Read(buffer, 0, count);
                            if (readed > 0)
                            {
                                uncompressedStream.Write(buffer, 0, readed);
                            }
                        } while (readed > 0);

                        return uncompressedStream.ToArray();
                    }
                }
            }
        }
    }
}
