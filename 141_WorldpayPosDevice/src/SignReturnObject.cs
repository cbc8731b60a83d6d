/*
 * Wraps captured signature data for the signature interface, reporting a bitmap-stream return type
 * and a size taken from the data's width and height, and decoding the raw bytes into a Bitmap only
 * when the signature is first read.
 */
using System.Drawing;
using System.IO;
using Brivino.Pos.Entities;
using PMTS.PMTSTo3rdParty.Interfaces.Signature;

namespace Worldpay.PosDevice
{
    public class SignReturnObject : IESignReturnObject
    {
        private readonly SignatureData signatureData;
        private object signature;

        public SignReturnObject(SignatureData signatureData)
        {
            this.signatureData = signatureData;
        }

        public ESignReturnObjectType ReturnType => ESignReturnObjectType.BitmapStream;

        public Size Size => new Size(signatureData.Width, signatureData.Height);

        public object Signature
        {
            get
            {
                // The decoded Bitmap is cached after the first successful read, but while Data is
                // null nothing is cached, so each read checks again and returns null.
                if (signature == null)
                {
                    if (signatureData.Data == null)
                        return null;

                    var stream = new MemoryStream(signatureData.Data);
                    signature = new Bitmap(stream);
                }

                return signature;
            }
        }
    }
}
