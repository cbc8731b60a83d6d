using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Rallato.Imaging
{
	public class DespeckleFilter
	{
		/*
		 * Takes the values of the 3x3 block of pixels around the current pixel, sorts
		 * them per color channel and picks the median value and assigns it to the pixel in the
		 * destination image.
		 * 
		 * This way if it is color on white, the assigned value is stilled preffered to be one of thoses
		 * colors rather than the whites in the image
		 */
		public static Image Despeckle(Image sourceImage, ImageFilterProgressUpdate callback)
		{
			Bitmap srcBitmap = (Bitmap)sourceImage;
			Bitmap bmp2 = (Bitmap)srcBitmap.Clone();
			PixelFormat pxf = srcBitmap.PixelFormat;	

			// Lock the source bitmap into system memory.
			BitmapData srcBmData = srcBitmap.LockBits(new Rectangle(0, 0, 
				srcBitmap.Width, srcBitmap.Height), ImageLockMode.ReadWrite, pxf);
			BitmapData bmpData = bmp2.LockBits(new Rectangle(0, 0, 
				bmp2.Width, bmp2.Height), ImageLockMode.ReadWrite, pxf);

			int stride = srcBmData.Stride; 
			int NumBytes;
			switch(pxf)
			{
				case PixelFormat.Format24bppRgb:
					NumBytes = 3; 
					break;
				case PixelFormat.Format32bppArgb:
					NumBytes = 4;
					break;
				case PixelFormat.Format8bppIndexed:
					NumBytes = 1;
					break;
				default:
					srcBitmap.UnlockBits(srcBmData);
					bmp2.UnlockBits(bmpData);
					bmp2.Dispose();
					return sourceImage;
			}

			IntPtr srcScan0 = srcBmData.Scan0;
			IntPtr dstScan0 = bmpData.Scan0;

			byte[] pixels = new byte[9];
			unsafe
			{
				byte * pSrc = (byte *)(void *)srcScan0; 
				byte * pDst = (byte *)(void *)dstScan0;
				for(int y=1; y<srcBmData.Height-1; ++y) 
				{
					byte* curprevrow  = pSrc + (y-1)*stride;//curposition - stride moves back to the same position of prev row
					byte* curPixelRow = pSrc + (y)*stride; 
					byte* curnextrow  = pSrc + (y+1)*stride;//curposition + stride moves back to the same position of next row
					byte* pRow        = pDst + (y)*stride;


					for(int x=1; x<srcBmData.Width-1; ++x) 
					{
						//RED             
						pixels[0] = *(curprevrow + ((x-1)*NumBytes));
						pixels[1] = *(curprevrow + (x*NumBytes));
						pixels[2] = *(curprevrow + ((x+1)*NumBytes));

						pixels[3] = *(curPixelRow + ((x-1)*NumBytes));
						pixels[4] = *(curPixelRow + (x*NumBytes));
						pixels[5] = *(curPixelRow + ((x+1)*NumBytes));

						pixels[6] = *(curnextrow + ((x-1)*NumBytes));
						pixels[7] = *(curnextrow + (x*NumBytes));
						pixels[8] = *(curnextrow + ((x+1)*NumBytes));

						byte newcolor = Median(pixels);
						*(pRow + (x*NumBytes)) = newcolor;
						//////////////////////////////////////////////////////////////////////
						if(NumBytes >1)//Only do if the colors should be there
						{
							//GREEN
							pixels[0] = *(curprevrow + ((x-1)*NumBytes)+1);
							pixels[1] = *(curprevrow + (x*NumBytes)+1);
							pixels[2] = *(curprevrow + ((x+1)*NumBytes)+1);

							pixels[3] = *(curPixelRow + ((x-1)*NumBytes)+1);
							pixels[4] = *(curPixelRow + (x*NumBytes)+1);
							pixels[5] = *(curPixelRow + ((x+1)*NumBytes)+1);

							pixels[6] = *(curnextrow + ((x-1)*NumBytes)+1);
							pixels[7] = *(curnextrow + (x*NumBytes)+1);
							pixels[8] = *(curnextrow + ((x+1)*NumBytes)+1);

							newcolor = Median(pixels);
							*(pRow + (x*NumBytes)+1) = newcolor;
							//////////////////////////////////////////////////////////////////////
							//BLUE
							pixels[0] = *(curprevrow + ((x-1)*NumBytes) + 2);
							pixels[1] = *(curprevrow + (x*NumBytes)   + 2);
							pixels[2] = *(curprevrow + ((x+1)*NumBytes) + 2);

							pixels[3] = *(curPixelRow + ((x-1)*NumBytes) + 2);
							pixels[4] = *(curPixelRow + (x*NumBytes)   + 2);
							pixels[5] = *(curPixelRow + ((x+1)*NumBytes) + 2);

							pixels[6] = *(curnextrow + ((x-1)*NumBytes) + 2);
							pixels[7] = *(curnextrow + (x*NumBytes)   + 2);
							pixels[8] = *(curnextrow + ((x+1)*NumBytes) + 2);

							newcolor = Median(pixels);
							*(pRow + (x*NumBytes) + 2) = newcolor;
						}
					}
				}
			}

			srcBitmap.UnlockBits(srcBmData);
			bmp2.UnlockBits(bmpData);
			return bmp2;
		}

		private static byte Median(byte[] byteData)
		{
			//sort the lowest five values into accending order, the fifth is the median.
			for(int i = 0; i < 5; i++)
			{
				for(int j = i+1; j < 9; j++)
				{
					if(byteData[i] > byteData[j])
					{
						byte temp  = byteData[i];
						byteData[i] = byteData[j];
						byteData[j] = temp;
					}
				}
			}
			return byteData[4];
		}
	}
}
