/*
 * Captures a handwritten signature through a signature-pad capture component and returns it as a
 * black-and-white bitmap wrapped in a result object. GetSignature opens the signing dialog. When
 * the signer saves a non-empty signature, it requests a fixed-size image, decodes the bytes into a
 * Bitmap and passes it to ConvertToBW. ConvertToBW writes each pixel into locked 1-bit memory
 * through SetIndexedPixel. Connected separately probes for an attached device with its own capture
 * object, and SignatureObject only holds the finished bitmap and reports its size.
 */
using System;
using eSign3;
using PMTS.PMTSTo3rdParty.Interfaces.Signature;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;

namespace ESigDevice
{
    public class SignatureDevice : IESignatureDevice 
    {
        /// <summary>
        /// Pixel size of the image requested from the capture component.
        /// </summary>
        private const int width = 250;
        private const int height = 100;

        public SignatureDevice()
        {
        }

        private Bitmap ConvertToBW(Bitmap bitmap)
        {
            Bitmap image = new Bitmap(bitmap.Size.Width, bitmap.Size.Height, System.Drawing.Imaging.PixelFormat.Format1bppIndexed);
            // The 1bpp buffer must stay locked while SetIndexedPixel writes through its raw
            // pointer.
            BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);

            for (int y = 0; y < bitmap.Size.Height; y++)
            {
                for (int x = 0; x < bitmap.Size.Width; x++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    // Only fully opaque pure white sets the bit; near-white such as
                    // (255,254,255,255) or any transparent pixel clears it.
                    if (c.A == 255 && c.B == 255 && c.G == 255 && c.R == 255)
                    {
                        SetIndexedPixel(x, y, data, true);
                    }
                    else
                    {
                        SetIndexedPixel(x, y, data, false);
                    }
                }
            }
            // Unlocking commits the writes and must happen before the bitmap is used elsewhere.
            image.UnlockBits(data);
            return image;
        }

        unsafe void SetIndexedPixel(int x, int y, BitmapData bmd, bool pixel)
        {
            byte* scan0 = (byte*)bmd.Scan0.ToPointer();
            // Rows are Stride bytes apart and each byte packs eight pixels, so for x=10, y=2 the
            // byte is 2*Stride+1 and the mask is 0x80>>2 = 0x20.
            int i = y * bmd.Stride + (x >> 3);
            byte mask = (byte)(0x80 >> (x & 0x7));
            if (pixel)
                scan0[i] |= mask;
            else
                scan0[i] &= (byte)(mask ^ 0xFF);
        }

        #region IESignatureDevice Members

        public IESignReturnObject GetSignature()
        {
            IesCapture signatureCapture = new esCaptureClass();
            signatureCapture.SignDlgCaption = "Pelnero Signature Capture";
            signatureCapture.ShowSignerName = false;
            signatureCapture.EnableAntiAliasing = false;
            signatureCapture.SignThickness = 3;

            // Any button other than Save, such as Cancel, yields null.
            if (signatureCapture.StartSign(ButtonStyle.SignSaveCancelButtons, 1) == ButtonPressed.SaveButtonPressed)
            {
                signatureCapture.GetSignData();
                // A zero IsSigned means nothing was drawn, so no image is produced.
                if (signatureCapture.IsSigned != 0)
                {
                    System.Array imageArray = signatureCapture.GetImageBytes(width, height, FILETYPE.BitmapBlk, 0, 1);
                    MemoryStream mem = new MemoryStream((Byte[])imageArray);
                    Bitmap sigBmp = ConvertToBW(new Bitmap(mem));

                    return new SignatureObject(sigBmp);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        public bool Connected 
        {
            get {
                try
                {
                    // A new capture object is made on each read, and any exception from it is
                    // logged to the console and reported as not connected.
                    IesCapture signatureCapture = new esCaptureClass();
                    var connectedDevice = signatureCapture.ConnectedDevice;
                    if (connectedDevice == null)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("There was a problem detecting the device: " + ex.Message);
                    return false;
                }
            }
        }
        #endregion
    }

    public class SignatureObject : IESignReturnObject
    {
        private Bitmap sigBitmap;

        public SignatureObject(Bitmap pBitmap)
        {
            sigBitmap = pBitmap;
        }

        public ESignReturnObjectType ReturnType
        {
            get
            {
                return ESignReturnObjectType.Bitmap;
            }
        }

        public System.Drawing.Size Size
        {
            get
            {
                var size = sigBitmap.Size;
                return size;
            }
        }

        public Object Signature
        {
            // Returns the stored Bitmap instance itself.
            get { return sigBitmap; }
        }
    }
}
