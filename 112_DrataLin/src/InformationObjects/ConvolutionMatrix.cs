/*
 * Applies a 3×3 convolution kernel to a bitmap in place. Apply reads neighbours from a clone and
 * writes results into the original, so each output byte depends only on the input pixels and never
 * on bytes already written. Every byte channel is convolved separately, divided by Factor, shifted
 * by Offset and clamped to 0..255. The outermost rows and columns keep their values.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace DrataLin.InformationObjects
{
    class ConvolutionMatrix
    {
        //Matrix topLeft  | topMid   |topRight
        //----------------------------------
        //matrixMidLeft  |pixel     |matrixMidRight
        //                ----------------
        //                |bottomLeft|bottomMid|bottomRight   
        public int TopLeft = 0, TopMid = 0, TopRight = 0;
        /// <summary>
        /// Pixel has no initializer, so the centre pixel gets weight 0 unless the caller sets it.
        /// </summary>
        public int MidLeft = 0, Pixel, MidRight = 0;
        public int BottomLeft = 0, BottomMid = 0, BottomRight = 0;
        public int Factor;
        public int Offset = 0;

        public unsafe void Apply(Bitmap bitmap)
        {
            // Factor must be set to a non-zero value before Apply, since every sum is divided by
            // it.
            if (Factor == 0) { throw new ArgumentException(); }

            Bitmap bmp = (Bitmap)bitmap.Clone();

            BitmapData location = bmp.LockBits(new Rectangle(Point.Empty, bmp.Size), ImageLockMode.ReadWrite, bmp.PixelFormat);
            BitmapData source = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadWrite, bitmap.PixelFormat);

            // Bytes per pixel, used as the step for every index below; for a 32-bit ARGB format
            // this is 4, so alpha is filtered like the colour bytes.
            int bitCount = Image.GetPixelFormatSize(bmp.PixelFormat) / 8;
            int imageStride = source.Stride;
            byte* loc = (byte*)location.Scan0 + imageStride;
            byte* src = (byte*)source.Scan0 + imageStride;
            for (int y = 1; y < source.Height - 1; ++y)
            {
                byte* prevRow = loc - imageStride;
                byte* nextRow = loc + imageStride;
                for (int x = 1; x < source.Width - 1; ++x)
                {
                    for (int i = 0; i < bitCount; ++i)
                    {
                        // Box blur example: all nine weights 1 and Factor 9; neighbours summing to
                        // 810 give 90, and with Offset 0 the byte becomes 90. The division
                        // truncates toward zero, so a sum of -20 gives -2, which the clamp then
                        // raises to 0.
                        int sum = prevRow[(x - 1) * bitCount + i] * TopLeft +
                                  prevRow[(x) * bitCount + i] * TopMid +
                                  prevRow[(x + 1) * bitCount + i] * TopRight +
                                  loc[(x - 1) * bitCount + i] * MidLeft +
                                  loc[x * bitCount + i] * Pixel +
                                  loc[(x + 1) * bitCount + i] * MidRight +
                                  nextRow[(x - 1) * bitCount + i] * BottomLeft +
                                  nextRow[(x) * bitCount + i] * BottomMid +
                                  nextRow[(x + 1) * bitCount + i] * BottomRight;
                        sum /= Factor;
                        sum += Offset;
                        src[x * bitCount + i] = (byte)Math.Max(0, Math.Min(255, sum));
                    }
                }
                loc += imageStride;
                src += imageStride;
            }

            bitmap.UnlockBits(source);
            bmp.UnlockBits(location);
        }
    }
}
