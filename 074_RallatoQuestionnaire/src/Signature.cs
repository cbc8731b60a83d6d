/*
 * Loads a stored signature record by id and exposes its signer, date and image for serialization.
 * Image bytes come from the record in one of three ways, chosen by data type: ink strokes drawn on
 * a white canvas, stored bitmap bytes, or a small blank image. A bitmap is decoded from those
 * bytes once, scaled to 175 by 60 pixels and cached, and PNG output re-encodes that cached bitmap.
 * The image methods catch their own exceptions and write the message to the console.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Drawing;
using System.Drawing.Imaging;

using Microsoft.Ink;

using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;
using Rallato.PORep.Signature;
using Rallato.Common;
using Rallato.PORep;
using Rallato.Imaging;

namespace Rallato.Questionnaire
{
    [DataContractAttribute()]
    public class Signature
    {
        SignatureRecord _individualSignature;
        Bitmap _signatureImage;
        string _signatureBitmapPath;
        public Signature (int signatureRecID)
        {
            this._individualSignature = new SignatureRecord (signatureRecID);
            _signatureImage=null;
            _signatureBitmapPath = string.Empty;
        }
        public Bitmap SignatureBitmap
        {
            get
            {
                // A failed build leaves the field null, so every later read tries again and may
                // return null.
                if (_signatureImage == null) {
                    CreateSignatureBitmap ();
                }

                return _signatureImage;
            }
            // Assignments are ignored; the image always comes from the record.
            set { }
        }
        public DateTime SignedDate
        {
            get
            {
                DateTime date = DateTime.MinValue;
                if (_individualSignature != null)
                {
                    date = _individualSignature.SignedDate;
                }
                return date;
            }
        }
        [DataMemberAttribute(Name = "signedDate")]
        public string SignedDateString
        {
            // Formats with the current culture's short date pattern; a missing record shows
            // DateTime.MinValue in that format.
            get { return SignedDate.ToString("d"); } 
            set { }
        }

        [DataMemberAttribute(Name="signerName")]
        public string SignerName
        {
            get
            {
                string sigName = string.Empty;
                if (_individualSignature != null)
                {
                    sigName = _individualSignature.SignerName;
                }
                return sigName;
            }
            set { }
        } 
        public byte[] SignatureBitmapBinaryData
        {
            get
            {
                return GetSignatureBitmapBinaryData();
            }
            set { }
        }
        //we should only be collecting PNG signatures moving forward
        [DataMemberAttribute (Name = "signatureBinaryData")]
        public string SignaturePNGBinaryData {
            get {
                // Re-encodes the cached, resized bitmap as PNG and returns it as Base64 text for
                // the serialized signatureBinaryData member.
                return Convert.ToBase64String(GetSignatureBinaryData (ImageFormat.Png));
            }
            set { }
        }

        public string SignatureBitmapPath
        {
            get { return this._signatureBitmapPath; }
            set{
                // A null path is stored as an empty string, matching the constructor's default.
                if(value == null){
                    this._signatureBitmapPath = string.Empty;
                    return;
                }
                this._signatureBitmapPath = value;
            }
        }

        /// <param name="format">ImageFormat.Png, ImageFormat.Jpeg, ImageFormat.Gif</param>
        public byte[] GetSignatureBinaryData(ImageFormat format)
        {
            try
            {
                Bitmap bitmapData = SignatureBitmap;
                MemoryStream output = new MemoryStream();
                bitmapData.Save(output, format);

                return output.ToArray();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Questionnaire: Error converting signature bitmap. " + ex.Message);
                // Falls back to the unconverted bytes from the record, which may be in a different
                // format than the one requested.
                return GetSignatureBitmapBinaryData(); //save as original 
            }
        }

        byte[] GetSignatureBitmapBinaryData ()
        {
            byte[] data = null;

            try {
                ESignatureDataType type = _individualSignature.DataType;

                switch (type) {
                case ESignatureDataType.InkStrokes:
                    //move ink data from one ink object to another.
                    Ink inkSig = new Ink ();
                    // The record's width and height size a white canvas, which is passed with the
                    // loaded strokes to RallatoInk to produce the output bytes.
                    inkSig.Load (_individualSignature.Data);

                    //construct an iamge object to resolve an ink image
                    Image i = new Bitmap (_individualSignature.Width, _individualSignature.Height);

                    Graphics g = Graphics.FromImage (i);
                    g.FillRectangle (new SolidBrush (Color.White), 0, 0, _individualSignature.Width, _individualSignature.Height);
                    g.Dispose ();

                    //overlay the white image and the signature.
                    data = new RallatoInk (inkSig, i as Image).GetOverlayImageBytes (false);
                    break;
                case ESignatureDataType.Bitmap:
                    //this is straght up data
                    data = _individualSignature.Data;
                    break;
                default:
                    // Any other data type yields a 10 by 10 white bitmap converted to bytes, so
                    // callers still get an image.
                    Image _i2 = new Bitmap (10, 10);

                    Graphics g2 = Graphics.FromImage (_i2);
                    g2.FillRectangle (new SolidBrush (Color.White), 0, 0, 10, 10);
                    g2.Dispose ();

                    ImageConverter imageConverter = new ImageConverter ();
                    //return a small blank white image as a byte array
                    data = new byte[_i2.Width * _i2.Height];
                    data = (byte[])imageConverter.ConvertTo (_i2, data.GetType ());
                    break;
                }
            } catch (Exception ex) {
                Console.WriteLine (ex.Message);
            }
            return data;
        }

        private void CreateSignatureBitmap()
        {
            try
            {
                byte[] imageData = GetSignatureBitmapBinaryData();
                // Null bytes from a failed read make this line throw, and the catch below then
                // leaves the cached image null.
                Bitmap newImage = (Bitmap)Bitmap.FromStream(new MemoryStream(imageData, 0, imageData.Length), true);
                // Doubles only the stored DPI metadata; the pixel size is set by the resize that
                // follows.
                newImage.SetResolution(newImage.HorizontalResolution * 2, newImage.VerticalResolution * 2);
                _signatureImage=ResizeBitmap(newImage, 175, 60); //original values 350, 120
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        // Resize a Bitmap
        Bitmap ResizeBitmap (Bitmap b, int nWidth, int nHeight)
        {
            Bitmap result = new Bitmap (nWidth, nHeight);
            using (Graphics g = Graphics.FromImage ((Image)result))
                g.DrawImage (b, 0, 0, nWidth, nHeight);
            return result;
        }
    }
}
