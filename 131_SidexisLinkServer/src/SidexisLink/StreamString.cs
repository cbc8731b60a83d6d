/*
 * Frames strings over a stream as a 4-byte length prefix, in the machine's byte order, followed by
 * that many UTF-16 little-endian bytes. ReadString and WriteString mirror each other, so both ends
 * must use this framing.
 */
using System.IO;
using System.Text;

namespace SidexisLink
{
    public class StreamString
    {
        private readonly Stream _ioStream;
        private readonly UnicodeEncoding _streamEncoding;

        public StreamString(Stream ioStream)
        {
            _ioStream = ioStream;
            _streamEncoding = new UnicodeEncoding();
        }

        public string ReadString()
        {
            var len = 0;

            var inBuffer = new byte[4];
            _ioStream.Read(inBuffer, 0, 4);
            // The prefix counts bytes, not characters: "Hi" is sent with a length of 4.
            len = System.BitConverter.ToInt32(inBuffer, 0);

            if (len < 0)
            {
                throw new InvalidDataException("Invalid string length: " + len);
            }

            using (var received = new MemoryStream())
            {
                var chunk = new byte[System.Math.Min(len, 4096)];
                var remaining = len;
                // Reads in chunks of at most 4096 bytes. If the stream ends early, the loop stops
                // and the bytes received so far are decoded.
                while (remaining > 0)
                {
                    var read = _ioStream.Read(chunk, 0, System.Math.Min(remaining, chunk.Length));
                    if (read <= 0)
                    {
                        break;
                    }
                    received.Write(chunk, 0, read);
                    remaining -= read;
                }

                var inStr = _streamEncoding.GetString(received.GetBuffer(), 0, (int)received.Length);

                return inStr;
            }
        }
        public int WriteString(string outString)
        {
            var outBuffer = _streamEncoding.GetBytes(outString);
            var len = outBuffer.Length;

            _ioStream.Write(System.BitConverter.GetBytes(len), 0, 4);
            _ioStream.Write(outBuffer, 0, len);
            _ioStream.Flush();

            // Returns the total bytes written, including the prefix; for example, 8 for "Hi".
            return outBuffer.Length + 4;
        }
    }
}
