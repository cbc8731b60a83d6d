/*
 * Turns a captured signature into a bitmap image and stores it. Execute calls ConvertToBitmap,
 * which picks a decoder from the signature's format: the compact ASCII format is decoded from
 * absolute and relative pen positions and then flipped vertically, while the two point formats are
 * read as fixed-size records. Both decoders track the bounding box of drawn points and hand it to
 * CreateBitmap. CreateBitmap draws black lines between consecutive drawn points on a padded white
 * canvas and encodes it as BMP, shrinking oversized images to a fixed size. Execute then stamps
 * the result with signer, time and id and saves it through the injected signature DAO.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Signature;
using Brivino.Pos.Entities;
using Brivino.TriPos.Api.ResponseModels;

namespace Brivino.Pos.Worldpay.Core.Receipt
{
    public class SignatureConverter
    {
        /// <summary>
        /// Persists the finished SignatureData; the record it returns supplies the id that Execute
        /// hands back.
        /// </summary>
        private readonly ISignatureDao signatureDao;

        private readonly ILog log = Logging.Logging.MakeLogger(typeof(SignatureConverter));
        /// <summary>
        /// Pixel limits for the stored image; BuildSignatureData rescales anything larger in either
        /// dimension to exactly these sizes.
        /// </summary>
        private int MAX_WIDTH = 250;
        private int MAX_HEIGHT = 100;

        public SignatureConverter(ISignatureDao signatureDao)
        {
            this.signatureDao = signatureDao;
        }

        /// <summary>
        /// Any failure while decoding, stamping or saving is logged and rethrown as
        /// SignatureConverterException with the original kept as inner exception, so callers only
        /// need to catch that one type. The signed date is the local time at the moment this runs.
        /// </summary>
        public IDataId Execute(Signature signature, IDataId dataId, PatientData patientData)
        {
            try
            {
                SignatureData signatureData = ConvertToBitmap(signature);
                signatureData.SignerName = patientData.GuarantorName;
                signatureData.SignedDate = DateTime.Now;
                signatureData.Id = dataId;
                var result = signatureDao.AddSignature(signatureData);
                return result.Id;
            }
            catch (Exception e)
            {
                log.Error("Unable to save signature", e);
                throw new SignatureConverterException(e);
            }
        }

        /// <summary>
        /// Unknown or unlisted formats return null instead of throwing. Both point formats share
        /// one decoder, and the format value is passed on so it can pick the byte order.
        /// </summary>
        public SignatureData ConvertToBitmap(Signature signature)
        {
            SignatureFormats signatureFormat = signature.SignatureFormat;

            switch (signature.SignatureFormat)
            {
                case SignatureFormats.Ascii3Byte:
                    {
                        return ConvertAscii3Byte(signature.SignatureData);
                    }
                case SignatureFormats.PointsLittleEndian:
                case SignatureFormats.PointsBigEndian:
                    {
                        return ConvertPoints(signature.SignatureData, 0, signatureFormat);
                    }
                case SignatureFormats.Unknown:
                default:
                    {
                        return null;
                    }
            }
        }

        /// <summary>
        /// Reads the bytes as a stream of commands: 112 lifts the pen, a lead byte from 96 to 111
        /// starts a four-byte absolute point, and any other byte starts a three-byte relative move
        /// from the current position.
        /// </summary>
        private SignatureData ConvertAscii3Byte(byte[] data)
        {
            List<SignaturePoint> signaturePoints = new List<SignaturePoint>();

            // Despite its name, this one starts at short.MaxValue and is passed where
            // SetMinMaxSignaturePoint expects the minimum, so it ends up holding the smallest X
            // and Y; the one below starts at short.MinValue and ends up holding the largest.
            SignaturePoint maximumSignaturePoint = new SignaturePoint(short.MaxValue, short.MaxValue);
            SignaturePoint minimumSignaturePoint = new SignaturePoint(short.MinValue, short.MinValue);

            SignaturePoint previousSignaturePoint = SignaturePoint.Empty;

            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == 112) // Pen Up = 'p'
                {
                    signaturePoints.Add(SignaturePoint.PenUp);
                    previousSignaturePoint = SignaturePoint.Empty;
                }
                else if (data[i] >= 96 && data[i] <= 111) // Absolute Value
                {
                    // An absolute point needs its lead byte plus three more; a truncated tail
                    // throws, and Execute wraps that exception.
                    if (data.Length - i < 4)
                    {
                        throw new Exception("Invalid input data");
                    }

                    // Each axis gets 11 bits: two high bits from the lead byte, six middle bits
                    // from byte 1 (X) or byte 2 (Y), and three low bits from byte 3. Example:
                    // bytes 97, 33, 34, 41 give X = 0 + 8 + 1 = 9 and Y = 512 + 16 + 1 = 529.
                    previousSignaturePoint = new SignaturePoint(
                         (short)(((data[i] - 96) & 12) << 7 | (data[i + 1] - 32) << 3 | ((data[i + 3] - 32) & 56) >> 3),
                         (short)(((data[i] - 96) & 3) << 9 | (data[i + 2] - 32) << 3 | (data[i + 3] - 32) & 7));
                    // Skips the three trailing bytes; together with the loop's own increment, the
                    // next read starts just past the four-byte group.
                    i += 3;

                    // Puts a pen-up marker at the front of the list before the first drawn point.
                    if (signaturePoints.Count == 0)
                    {
                        signaturePoints.Add(SignaturePoint.PenUp);
                    }
                    signaturePoints.Add(new SignaturePoint(previousSignaturePoint.X, previousSignaturePoint.Y));

                    // Only drawn points feed the bounding box, so pen-up markers never stretch the
                    // canvas.
                    SetMinMaxSignaturePoint(previousSignaturePoint, minimumSignaturePoint, maximumSignaturePoint);
                }
                else // Vector
                {
                    if (data.Length - i < 3)
                    {
                        throw new Exception("Invalid input data");
                    }

                    // Builds a 9-bit X delta from six bits of byte 0 and bits 3 to 5 of byte 2.
                    short xDifference = (short)((((short)(data[i] - 32) << 3) | (((short)(data[i + 2] - 32) & 56) >> 3)));
                    // Shifting left then right by 7 within a short sign-extends the 9-bit value to
                    // the range -256..255. Example: raw 511 becomes -1, and raw 256 becomes -256.
                    xDifference = (short)((short)(xDifference << 7) >> 7);
                    // Moves to byte 1, so data[i] below is the Y high part and data[i + 1] is the
                    // shared third byte.
                    i++;

                    // The Y delta takes six bits of byte 1 and the low three bits of byte 2.
                    short yDifference = (short)((((short)(data[i] - 32) << 3) | (short)((data[i + 1] - 32) & 7)));
                    yDifference = (short)((short)(yDifference << 7) >> 7);
                    // Together with the loop's increment, this consumes exactly three bytes per
                    // vector.
                    i++;

                    // Moves the running position in place; the list receives a fresh copy, so
                    // later moves do not alter points already stored.
                    previousSignaturePoint.X += xDifference;
                    previousSignaturePoint.Y += yDifference;

                    if (signaturePoints.Count == 0)
                    {
                        signaturePoints.Add(SignaturePoint.PenUp);
                    }
                    signaturePoints.Add(new SignaturePoint(previousSignaturePoint.X, previousSignaturePoint.Y));

                    SetMinMaxSignaturePoint(previousSignaturePoint, minimumSignaturePoint, maximumSignaturePoint);
                }
            }

            // Must run after every point has been seen, because the flip needs the final extremes.
            RemoveVerticalWhitespace(signaturePoints, minimumSignaturePoint, maximumSignaturePoint);

            return CreateBitmap(signaturePoints, minimumSignaturePoint, maximumSignaturePoint, 10);
        }

        /// <summary>
        /// Mirrors each drawn point's Y inside its own range, so the image is turned upside down
        /// and the bounding box stays valid. Example: with a Y range of 20..80, a point at 20 moves
        /// to 80 and a point at 65 moves to 35. Here the parameter named maximum receives the
        /// caller's tracker of the largest values.
        /// </summary>
        private static void RemoveVerticalWhitespace(IEnumerable<SignaturePoint> signaturePoints, SignaturePoint maximumSignaturePoint, SignaturePoint minimumSignaturePoint)
        {
            foreach (var signaturePoint in signaturePoints)
            {
                if (!signaturePoint.IsPenUp)
                {
                    signaturePoint.Y = (short)(maximumSignaturePoint.Y - signaturePoint.Y + minimumSignaturePoint.Y);
                }
            }
        }

        /// <summary>
        /// The canvas is the bounding box plus padding on every side. Example: X from 100 to 400
        /// with padding 10 gives a width of 320. With no drawn points, both trackers keep their
        /// starting values, which makes the width and height negative.
        /// </summary>
        public SignatureData CreateBitmap(List<SignaturePoint> signaturePoints, SignaturePoint maximumSignaturePoint, SignaturePoint minimumSignaturePoint, int padding)
        {
            if (signaturePoints == null)
            {
                return null;
            }

            int width = maximumSignaturePoint.X - minimumSignaturePoint.X + padding * 2;
            int height = maximumSignaturePoint.Y - minimumSignaturePoint.Y + padding * 2;

            var bitmap = CreateBitmapFromSignaturePoints(signaturePoints, minimumSignaturePoint, padding, width, height);

            return BuildSignatureData(bitmap, width, height);
        }

        /// <summary>
        /// Lines are drawn only between two consecutive drawn points, so a pen-up marker breaks the
        /// stroke. Every coordinate is shifted so the smallest point lands at (padding, padding).
        /// </summary>
        private static Bitmap CreateBitmapFromSignaturePoints(IEnumerable<SignaturePoint> signaturePoints, SignaturePoint minimumSignaturePoint, int padding, int width, int height)
        {
            var bitmap = new System.Drawing.Bitmap(width, height);
            var graphics = Graphics.FromImage(bitmap);
            graphics.Clear(Color.White);

            // Black, three pixels wide, on the white background cleared above.
            var pen = new Pen(Color.Black, 3);

            // Starting from pen-up means the first point is never joined to anything.
            var previousSignaturePoint = SignaturePoint.PenUp;
            foreach (var signaturePoint in signaturePoints)
            {
                if (!signaturePoint.IsPenUp && !previousSignaturePoint.IsPenUp)
                {
                    var previousX = previousSignaturePoint.X - minimumSignaturePoint.X + padding;
                    var previousY = previousSignaturePoint.Y - minimumSignaturePoint.Y + padding;
                    var newX = signaturePoint.X - minimumSignaturePoint.X + padding;
                    var newY = signaturePoint.Y - minimumSignaturePoint.Y + padding;

                    graphics.DrawLine(pen, previousX, previousY, newX, newY);
                }
                previousSignaturePoint = signaturePoint;
            }
            return bitmap;
        }

        /// <summary>
        /// Small images are stored as drawn. Larger ones are scaled to exactly MAX_WIDTH by
        /// MAX_HEIGHT, which does not keep the aspect ratio, and are then reduced to black and
        /// white before being encoded as BMP.
        /// </summary>
        private SignatureData BuildSignatureData(System.Drawing.Bitmap bitmap, int width, int height)
        {
            using (var stream = new MemoryStream())
            {
                // Example: a 320 by 80 canvas exceeds the width limit, so it is stored as 250 by
                // 100.
                if (bitmap.Width > MAX_WIDTH || bitmap.Height > MAX_HEIGHT)
                {
                    width = MAX_WIDTH;
                    height = MAX_HEIGHT;
                    var newBitmap = new Bitmap(bitmap, width, height);
                    var convertBitmapToBlackAndWhiteService = new ConvertBitmapToBlackAndWhiteService();
                    var blackAndWhiteBitmap = convertBitmapToBlackAndWhiteService.ConvertToBlackAndWhite(newBitmap);
                    blackAndWhiteBitmap.Save(stream, ImageFormat.Bmp);
                }
                else
                {
                    bitmap.Save(stream, ImageFormat.Bmp);
                }
                
                // The record reports the dimensions of the stored image, not those of the original
                // canvas.
                return new SignatureData
                {
                    DataType = ESignatureDataType.Bitmap,
                    Width = width,
                    Height = height,
                    Data = stream.ToArray()
                };
            }
        }

        /// <summary>
        /// Updates the two tracker objects in place, so the caller sees the new extremes. This
        /// works because a SignaturePoint is a reference type, which the caller's foreach
        /// assignment to Y already requires.
        /// </summary>
        private static void SetMinMaxSignaturePoint(SignaturePoint signaturePoint, SignaturePoint maximumSignaturePoint, SignaturePoint minimumSignaturePoint)
        {
            if (signaturePoint.X > maximumSignaturePoint.X)
            {
                maximumSignaturePoint.X = signaturePoint.X;
            }

            if (signaturePoint.X < minimumSignaturePoint.X)
            {
                minimumSignaturePoint.X = signaturePoint.X;
            }

            if (signaturePoint.Y > maximumSignaturePoint.Y)
            {
                maximumSignaturePoint.Y = signaturePoint.Y;
            }

            if (signaturePoint.Y < minimumSignaturePoint.Y)
            {
                minimumSignaturePoint.Y = signaturePoint.Y;
            }
        }

        /// <summary>
        /// Reads the data as back-to-back SignaturePoint records, each of the marshalled size.
        /// Unlike the ASCII path, no vertical flip is applied here.
        /// </summary>
        private SignatureData ConvertPoints(byte[] data, int startIndex, SignatureFormats signatureFormat)
        {
            List<SignaturePoint> signaturePoints = new List<SignaturePoint>();

            SignaturePoint maximumSignaturePoint = new SignaturePoint(short.MaxValue, short.MaxValue);
            SignaturePoint minimumSignaturePoint = new SignaturePoint(short.MinValue, short.MinValue);

            for (int i = startIndex; i < data.Length; i += Marshal.SizeOf(typeof(SignaturePoint)))
            {
                // A trailing partial record is silently ignored.
                if (data.Length - i >= Marshal.SizeOf(typeof(SignaturePoint)))
                {
                    // The flag tells the SignaturePoint constructor to read the record as
                    // big-endian when the format says so.
                    SignaturePoint signaturePoint = new SignaturePoint(data, i, signatureFormat == SignatureFormats.PointsBigEndian);
                    signaturePoints.Add(signaturePoint);
                    if (!signaturePoint.IsPenUp)
                    {
                        SetMinMaxSignaturePoint(signaturePoint, minimumSignaturePoint, maximumSignaturePoint);
                    }
                }
            }

            return CreateBitmap(signaturePoints, minimumSignaturePoint, maximumSignaturePoint, 10);
        }
    }
}
