using System.Drawing;

namespace Rallato.ESignControl
{
    /// <summary>
    /// A signature as stored: its size and its bytes (the signature image, BMP encoded).
    /// </summary>
    public class InkData
    {
        public InkData(Size size, byte[] data)
        {
            Size = size;
            Data = data;
        }

        public Size Size { get; private set; }
        public byte[] Data { get; private set; }
    }
}
