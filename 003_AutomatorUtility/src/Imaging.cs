/*
 * Applies in-place tone and filter operations to bitmaps. Gamma, GammaContrast and Invert build a
 * 256-entry lookup table and pass every byte of every locked row through it. They therefore act
 * per channel on RGB data and per index on 8-bit data. Median and UnsharpMask instead treat the
 * bitmap as one byte per pixel. CopyFromBitmap packs the rows into a width * height array, and the
 * filter writes a new array whose border comes from GetPictureFrame. CopyToBitmap then writes that
 * array back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Automator.Utility
{
    public static class Imaging
    {
        /// <summary>
        /// Lowest amount of gamma to be applied.
        /// </summary>
        const double MinGamma = 0.2;

        /// <summary>
        /// Amount of a neutral gamma adjustment. Effectively doesn't do anything.
        /// </summary>
        public const double NeutralGamma = 1.0;

        /// <summary>
        /// Highest amount of gamma to be applied.
        /// </summary>
        private const double MaxGamma = 5;

        /// <summary>
        /// Lowest amount of contrast to be applied. At this contrast level, the image will appear 100% gray.
        /// </summary>
        public const Int32 MinContrast = -100;

        /// <summary>
        /// Amount of a neutral contrast adjustment. Effectively doesn't do anything.
        /// </summary>
        public const Int32 NeutralContrast = 0;

        /// <summary>
        /// Highest amount of contrast to be applied.
        /// </summary>
        public const Int32 MaxContrast = 100;

        /// <summary>
        /// Only neighbours strictly between these two values count toward the unsharp mean, so
        /// near-black and bright pixels are left out.
        /// </summary>
        private const int UnsharpBlackThreshold = 8;

        private const int UnsharpWhiteThreshold = 200;


        public static unsafe void Gamma(Bitmap bitmap, double gammaAmount)
        {
            // Throws ArgumentException before locking when the amount is outside MinGamma to
            // MaxGamma.
            var lut = CalculateGammaLookupTable(gammaAmount);
            var bitmapData = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadWrite, bitmap.PixelFormat);
            var scanPtr = (byte*)(void*)bitmapData.Scan0;
            for (var i = 0; i < bitmapData.Height; ++i)
            {
                for (var j = 0; j < bitmapData.Stride; ++j)
                {
                    // The loop runs over the full stride, so the padding bytes at the end of each
                    // row also go through the table.
                    scanPtr[j] = lut[scanPtr[j]];
                }
                scanPtr += bitmapData.Stride;
            }
            bitmap.UnlockBits(bitmapData);
        }

        public static unsafe void GammaContrast(Bitmap bitmap, double gammaAmount, int contrastAmount)
        {
            byte[] gammaLut = CalculateGammaLookupTable(gammaAmount);
            byte[] contrastLut = CalculateContrastLookupTable(contrastAmount);
            byte[] lut = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                // Composing the tables applies gamma first and contrast second in a single pass
                // over the pixels.
                lut[i] = contrastLut[gammaLut[i]];
            }
            BitmapData bitmapData = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadWrite, bitmap.PixelFormat);
            byte* scanPtr = (byte*)(void*)(IntPtr)bitmapData.Scan0;
            for (int j = 0; j < bitmapData.Height; j++)
            {
                for (int k = 0; k < bitmapData.Stride; k++)
                {
                    scanPtr[k] = lut[scanPtr[k]];
                }
                scanPtr += bitmapData.Stride;
            }
            bitmap.UnlockBits(bitmapData);
        }

        public static unsafe void Invert(Bitmap bitmap)
        {
            var lut = new byte[256];
            for (var i = 0; i < 256; ++i)
            {
                lut[i] = (byte)(255 - i);
            }
            var bitmapData = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadWrite, bitmap.PixelFormat);
            var scanPtr = (byte*)(void*)(IntPtr)bitmapData.Scan0;
            for (var i = 0; i < bitmapData.Height; ++i)
            {
                for (var j = 0; j < bitmapData.Stride; ++j)
                {
                    scanPtr[j] = lut[scanPtr[j]];
                }
                scanPtr += bitmapData.Stride;
            }
            bitmap.UnlockBits(bitmapData);
        }

        public static void Median(Bitmap bitmap, int radius)
        {
            var width = bitmap.Width;
            var height = bitmap.Height;
            // Radius is halved and rounded down, so radius 3 gives offset 1 and a 3x3 kernel, and
            // radius 4 gives offset 2 and a 5x5 kernel. debugOffset is the middle position of the
            // sorted window, 4 of 9 for 3x3.
            var offset = (int)Math.Floor(radius / 2d);
            var kernelDimensions = (offset * 2) + 1;
            var debugOffset = (int)Math.Floor((kernelDimensions * kernelDimensions) / 2d);

            var src = new byte[width * height];
            CopyFromBitmap(bitmap, src);

            // dst starts with a border of width offset copied from src; only interior pixels whose
            // whole window fits are filtered.
            var dst = GetPictureFrame(src, width, height, offset);

            for (var y = offset; y < height - offset; y++)
            {
                for (var x = offset; x < width - offset; x++)
                {
                    var indexDst = GetPixelIndex(width, x, y);

                    var values = new List<byte>();

                    for (var j = 0; j < kernelDimensions; j++)
                    {
                        // indexSrc starts at the left edge of window row j, and the inner loop
                        // walks right across it.
                        var indexSrc = GetPixelIndex(width, x - offset, y - offset + j);
                        for (var i = 0; i < kernelDimensions; i++)
                        {
                            values.Add(src[indexSrc]);
                            indexSrc++;
                        }
                    }

                    values.Sort();

                    dst[indexDst] = values[debugOffset];
                }
            }

            CopyToBitmap(dst, bitmap);
		}

        public static void UnsharpMask(Bitmap bitmap, int radius, int amount)
        {
            var width = bitmap.Width;
            var height = bitmap.Height;
            
            var src = new byte[width * height];
            CopyFromBitmap(bitmap, src);

            var divisors = new int[width*height];
            // mean holds the in-range neighbour mean for each interior pixel, and divisors holds
            // how many neighbours were counted; border pixels keep divisor 0.
            var mean = SelectiveMeanPixels(src, width, height, divisors, radius, UnsharpBlackThreshold, UnsharpWhiteThreshold);
            var result = new byte[width * height];
            var offset = (int)Math.Floor(radius / 2d);
            var kernelDimensions = (offset * 2) + 1;


            for (var y = 0; y < height; y++)
            {
                for (var x = 0; x < width; x++)
                {
                    var index = GetPixelIndex(width, x, y);
                    var divisor = divisors[index];

                    int resultValue;
                    if (divisor == 0)
                    {
                        resultValue = src[index];
                    }
                    else
                    {
                        // divisor / (kernelDimensions * kernelDimensions) is integer division, and
                        // the count never exceeds the window size. The factor is therefore 1 only
                        // when every neighbour was in range, and 0 otherwise. Example with a 3x3
                        // window all in range: pixel 150, mean 120 and amount 15 give 30 * 1.5 =
                        // 45, so the result is 195.
                        resultValue = (src[index] - mean[index]) * (divisor / (kernelDimensions * kernelDimensions));
                        resultValue = (int)Math.Round(resultValue * (amount / 10.0));
                        resultValue = resultValue + src[index];
                    }

                    // Clamps into 0 to 255 before the byte cast so sharpened values do not wrap.
                    result[index] = (byte)Math.Max(0, Math.Min(255, resultValue));
                }
            }
            CopyToBitmap(result, bitmap);
        }

        private static byte[] CalculateGammaLookupTable(double amount)
        {
            if (amount < MinGamma || amount > MaxGamma)
                throw new ArgumentException();
            byte[] lut = new byte[256];
            for (int i = 0; i < 256; i++)
                lut[i] = (byte)Math.Min(255.0, (int)((255.0 * Math.Pow(i / 255.0, 1.0 / amount)) + 0.5));
            return lut;
        }

        private static byte[] CalculateContrastLookupTable(Int32 amount)
        {
            if (amount < MinContrast || amount > MaxContrast)
                throw new ArgumentException();
            // The scale about mid-gray is ((100 + amount) / 100) squared: -100 gives 0, 0 gives 1
            // and 100 gives 4.
            double maxRatio = (MaxContrast + amount) / (double)MaxContrast;
            maxRatio *= maxRatio;
            var lut = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                double c = i / 255.0;
                c -= 0.5;
                c *= maxRatio;
                c += 0.5;
                // At -100 every input becomes 0.5 * 255 = 127.5, which Math.Round's default
                // to-even rounding turns into 128, a flat gray.
                c = (int)Math.Round(c * 255.0);
                lut[i] = (byte)Math.Max(0.0, Math.Min(255.0, c));
            }
            return lut;
        }

        private static byte[] SelectiveMeanPixels(byte[] src, int width, int height, int[] divisors, int radius, int black, int white)
        {
            var offset = (int)Math.Floor(radius / 2d);
            var dst = GetPictureFrame(src, width, height, offset);
            var kernelDimensions = (offset * 2) + 1;

            for (var y = offset; y < height - offset; y++)
            {
                for (var x = offset; x < width - offset; x++)
                {
                    var indexDst = GetPixelIndex(width, x, y);
                    var total = 0;
                    var count = 0;

                    for (var j = 0; j < kernelDimensions; j++)
                    {
                        var indexSrc = GetPixelIndex(width, x - offset, y - offset + j);
                        for (var i = 0; i < kernelDimensions; i++)
                        {
                            var value = src[indexSrc];
                            // The comparisons are strict, so with thresholds 8 and 200 the values
                            // 8 and 200 themselves are excluded.
                            if (value > black && value < white)
                            {
                                total += value;
                                ++count;
                            }
                            indexSrc++;
                        }
                    }

                    if (count != 0)
                    {
                        // Integer division truncates the mean. With no in-range neighbours, total
                        // stays 0, so the mean is 0 and divisor 0 tells UnsharpMask to keep the
                        // source pixel.
                        total /= count;
                    }
                    dst[indexDst] = (byte) total;
                    divisors[indexDst] = count;
                }
            }

            return dst;
        }

        private static int GetPixelIndex(int width, int x, int y)
        {
            return y * width + x;
        }

        /// <summary>
        /// Copies only the outer band of width frame from src into a new zeroed array: whole top
        /// and bottom rows, plus frame pixels at each end of the middle rows. With frame 0 nothing
        /// is copied.
        /// </summary>
        private static byte[] GetPictureFrame(byte[] src, int width, int height, int frame)
        {
            var result = new byte[width * height];

            //Top frame
            for (var y = 0; y < frame; y++)
            {
                var x = 0;
                var index = GetPixelIndex(width, x, y);
                while (x < width)
                {
                    result[index] = src[index];
                    ++x;
                    ++index;
                }
            }

            //middle frames
            for (var y = frame; y < height - frame; y++)
            {
                //left frame
                var x = 0;
                var index = GetPixelIndex(width, x, y);
                while (x < frame)
                {
                    result[index] = src[index];
                    ++x;
                    ++index;
                }

                //right frame
                x = width - frame;
                index = GetPixelIndex(width, width - frame, y);
                while (x < width)
                {
                    result[index] = src[index];
                    ++x;
                    ++index;
                }
            }

            //Bottom frame
            for (var y = height - frame; y < height; y++)
            {
                var x = 0;
                var index = GetPixelIndex(width, x, y);
                while (x < width)
                {
                    result[index] = src[index];
                    ++x;
                    ++index;
                }
            }

            return result;
        }

        private static void CopyFromBitmap(Bitmap bitmap, byte[] dst)
        {
            var bmpData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, bitmap.PixelFormat);
            for (var i = 0; i < bitmap.Height; ++i)
            {
                // Copies exactly Width bytes per row and drops the stride padding, so the array
                // holds one byte per pixel. For formats wider than 8 bits, only the first Width
                // bytes of each row are taken.
                Marshal.Copy(new IntPtr(bmpData.Scan0.ToInt64() + (bmpData.Stride*i)), dst, bitmap.Width * i, bitmap.Width);
            }
            bitmap.UnlockBits(bmpData);
        }

        private static void CopyToBitmap(byte[] src, Bitmap bitmap)
        {
            var bmpData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, bitmap.PixelFormat);
            for (var i = 0; i < bitmap.Height; ++i)
            {
                // Works as the mirror of CopyFromBitmap: each packed row of Width bytes goes back
                // to its strided row, and the padding is left untouched.
                Marshal.Copy(src, bitmap.Width * i, new IntPtr(bmpData.Scan0.ToInt64() + (bmpData.Stride * i)), bitmap.Width);
            }
            bitmap.UnlockBits(bmpData);
        }
    }
}
