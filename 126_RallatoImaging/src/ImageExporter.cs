/*
 * Writes images out as PNG, BMP or JPEG, setting JPEG quality through a GDI+ encoder parameter and
 * shrinking oversized images with ImageFilters.ResizeImageMaintainAspectRatio. SaveToFile sends
 * JPEG to SaveJPEG and other formats to SaveToStream over a new file. The max-size helpers resize
 * only when a side exceeds the limit and report failure as false, except out-of-memory errors,
 * which propagate. Text can also be stamped over a copy of an image.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace Rallato.Imaging
{
	public abstract class ImageExporter
	{
		public static void SaveToStream(Stream stream, Image image, ImageFormat format)
		{
			// Only PNG and BMP are written here; any other format, JPEG included, throws, so JPEG
			// callers must go through SaveToFile.
			if(ImageFormat.Png.Equals(format) || ImageFormat.Bmp.Equals(format))
			{
				using(Bitmap bmp = new Bitmap(image))
				{
					bmp.Save(stream,format);
				}
			}
			else
			{
				throw new NotSupportedException("Encountered unexpected image format file type");
			}

		}

		public static void SaveToFile(string fileName, Image image, ImageFormat format, int quality)
		{
			if(ImageFormat.Jpeg.Equals(format))
			{
				// SaveJPEG catches its own errors and returns false, so the failure is turned back
				// into an exception here.
				if(!SaveJPEG(image,fileName,quality))
					throw new IOException("Unable to save image to file [" + fileName + "]");
			}
			else
			{
				using(FileStream file = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				{
					SaveToStream(file, image, format);
				}
			}
		}

		private static Boolean SaveJPEG(Image image, string fileName, long quality)
		{
			bool retVal = true;
			try
			{
				using(Bitmap imageToUse = new Bitmap(image))
				{
					// Null when no codec matches the JPEG GUID, in which case the plain Save below
					// is used and the quality parameter is ignored.
					ImageCodecInfo info = GetEncoderInfo(ImageFormat.Jpeg);
					EncoderParameters eps = new EncoderParameters(1);
					EncoderParameter ep = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
					eps.Param[0] = ep;

					if(info != null)
					{
						imageToUse.Save(fileName, info, eps);
					}
					else
					{
						imageToUse.Save(fileName, ImageFormat.Jpeg);
					}
				}
			}
			catch(Exception e)
			{
				Console.WriteLine("There was an error re-saving the file[" + fileName + "]: " + e.Message);
				retVal = false;
			}

			return retVal;
		}

		/// <summary>
		/// Save the JPEG image, but if it is larger the the 'maxSize' in either width or height.
		/// Then resize to fit it within the max size.
		/// </summary>
		public static bool ResaveAsJPeg(string fileName, string newFileName, long quality, int maxSize)
		{
			try
			{
				using(Image resaveMe = ImageImporter.SafeLoadImage(fileName))
				{
					return SaveJPEGWithMaxSize(resaveMe,newFileName,quality,maxSize);
				}
			}
			catch(Exception e)
			{
				Console.WriteLine("Error re-saving JPEG, " + e.Message);
				// Every error except running out of memory is logged and reported as false.
				if(e is OutOfMemoryException)
					throw(e);
			}

			return false;
		}

		/// <summary>
		/// Save a JPEG straight to disk, resizing it first when it is larger than 'maxSize'
		/// in either width or height.
		/// </summary>
		public static bool SaveJPEGWithMaxSize(Image originalImage, string newFileName, long quality, int maxSize)
		{
			// The as-casts yield null for non-Bitmap images, so both comparisons are false and
			// such images are saved at their original size. Example: 3000x2000 with maxSize 1024
			// is resized to 1024x682.
			if ((originalImage as Bitmap)?.Height > maxSize || (originalImage as Bitmap)?.Width > maxSize)
			{
				try
				{
					using(Image newSizedImage = ImageFilters.ResizeImageMaintainAspectRatio(originalImage,maxSize,maxSize))
					{
						return SaveJPEG(newSizedImage,newFileName,quality);
					}
				}
				catch(Exception ex)
				{
					// A failed resize falls through to saving the unresized image, unless memory
					// ran out.
					Console.WriteLine("[E]Unable to resize image, defaulting to save with original size : " + ex.Message);
					if(ex is OutOfMemoryException)
						throw(ex);
				}
			}
			return SaveJPEG(originalImage, newFileName, quality);
		}

		private static ImageCodecInfo GetEncoderInfo(ImageFormat format)
		{
			return System.Linq.Enumerable.FirstOrDefault<ImageCodecInfo>(ImageCodecInfo.GetImageDecoders(), c => c.FormatID == format.Guid);
		}

		#region image orientation stamping

		public static Image AddOrientationWatermark(System.Drawing.Image i, string orientStr, System.Drawing.Point pt, System.Drawing.Rectangle rect)
		{
			
			System.Drawing.Bitmap a;

			a = new Bitmap(rect.Width,rect.Height);

			System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(a);
			
			// Semi-transparent colour (alpha 100) for the stamped text.
			System.Drawing.Color v = System.Drawing.Color.FromArgb(100,150,150,200);
			g.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.Transparent),rect);

			//grow the font until the string no longer fits in the area to be stamped,
			//then step back one size.
			int Try = 50;

			System.Drawing.Font theFont;
			int s;
			// Sizes grow from 9 upward; the first size whose measured text no longer fits strictly
			// inside rect stops the loop, and s steps back one. Example: if 14 overflows, 13 is
			// drawn.
			for(s = 8+1; s <= Try; s++)
			{
				theFont = new System.Drawing.Font("Arial",s,System.Drawing.FontStyle.Bold);
				if(!(rect.Width - g.MeasureString(orientStr,theFont).Width > 0) || !(rect.Height - g.MeasureString(orientStr, theFont).Height > 0))
				{	
					s--;
					break;
				}
				theFont.Dispose();
			}
			
			theFont = new System.Drawing.Font("Arial",s,System.Drawing.FontStyle.Bold);

		
			g.DrawString(orientStr,theFont,new System.Drawing.SolidBrush(v),0,0);


			// The text is drawn onto a clone at pt, so the input image is left unchanged.
			System.Drawing.Image useThis = (System.Drawing.Image)i.Clone();
			System.Drawing.Graphics g2 = System.Drawing.Graphics.FromImage(useThis);
  
			g2.DrawImage(a,pt);

			g2.Dispose();
			g.Dispose();
			a.Dispose();
			theFont.Dispose();
			
			return useThis;
		}
		#endregion
		
		#region Export Stuff
			private const string MIME_JPEG = "image/jpeg";
			private const string MIME_GIF = "image/gif";
			private const string MIME_BMP = "image/bmp";
			private const string MIME_TIFF = "image/tiff";
			private const string MIME_PNG = "image/x-png";
		#endregion
	}
}
