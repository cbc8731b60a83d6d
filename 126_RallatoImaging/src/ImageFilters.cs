using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace Rallato.Imaging
{
	/// <summary>
	/// A class providing methods to perform basic image filters such as resizing,
	/// color adjustments, cropping, rotating and rendering text to an image.
	/// </summary>
	public abstract class ImageFilters
	{
		 //Identity color matrix
		private static readonly float[][] CM_IDENTITY = 
		{
			new float[] {1.0f,  0.0f,  0.0f,  0.0f,  0.0f},
			new float[] {0.0f,  1.0f,  0.0f,  0.0f,  0.0f},
			new float[] {0.0f,  0.0f,  1.0f,  0.0f,  0.0f},
			new float[] {0.0f,  0.0f,  0.0f,  1.0f,  0.0f},
			new float[] {0.0f,  0.0f,  0.0f,  0.0f,  1.0f}
		};
		//Indexes for accessing the color matrix [i, j] - [row j][column i]
		private const int CM_R = 0;//Row zero represents red
		private const int CM_G = 1;//Row one represents green
		private const int CM_B = 2;//Row two represents blue
		private const int CM_A = 3;//Row three represents alpha
		private const int CM_W = 4;//Row four represents a pro-rated sizeable version of the current color
 
		//The normalized standard Red, Green and Blue luminance weights
		private const float LUM_R =	0.3086f;
		private const float LUM_G =	0.6094f;
		private const float LUM_B =	0.0820f;

		//GDI+ 32bpp CMYK pixel format, not exposed by the PixelFormat enumeration
		private const PixelFormat PIXEL_FORMAT_32BPP_CMYK = (PixelFormat)8207;

		public static Image Despeckel(System.Drawing.Image sourceImage, ImageFilterProgressUpdate callback)
		{
			return DespeckleFilter.Despeckle(sourceImage, callback);
		}

		////////////////////////////////////////////////////////////////////////

		#region Aspect Ratio Jazz
		private static System.Drawing.Image NewImage(Image sourceImage, AspectRatio aspectRatio, PixelFormat pxf, int MaxWidth, int MaxHeight)
		{
			//////////////////////////////
			//do not create a graphics object with the following unsupported pixel formats: 
			//else you will get an "Out of Memory" exception thrown.
			Image newImage;
			switch (pxf)
			{
				case PixelFormat.Format1bppIndexed :            
				case PixelFormat.Format4bppIndexed :
				case PixelFormat.Format8bppIndexed :
				case PixelFormat.Undefined :
				case PixelFormat.Format16bppArgb1555:
				case PixelFormat.Format16bppGrayScale:
				case PIXEL_FORMAT_32BPP_CMYK:
					newImage = new Bitmap(aspectRatio.NewWidth,aspectRatio.NewHeight);
					break;
				default:
					newImage = new Bitmap(aspectRatio.NewWidth,aspectRatio.NewHeight,pxf);
					break;

			}

			((Bitmap)newImage).SetResolution(sourceImage.HorizontalResolution,sourceImage.VerticalResolution);
			//////////////////////////////
			return newImage;
		}

		/// <summary>
		/// Method resizes the specified image, by maintaining the Aspect Ratio
		///
		/// </summary>
		/// <param name="sourceImage">The image to resize</param>
		/// <param name="MaxWidth">Maximum width allwed</param>
		/// <param name="MaxHeight">Maximum height allowed</param>
		///
		/// <returns>Newly created thumbnail image</returns>
		public static System.Drawing.Image ResizeImageMaintainAspectRatio(Image sourceImage, int MaxWidth, int MaxHeight)
		{
			if ( MaxWidth <= 0 ) {
				MaxWidth = sourceImage.Width;
			}

			if ( MaxHeight <= 0 ) {
				MaxHeight = sourceImage.Height;
			}

			AspectRatio aspectRatio = new AspectRatio(MaxHeight, MaxWidth, sourceImage.Height, sourceImage.Width);
			if (aspectRatio.NewRatio == 1.0)//take the far right column out (1 pixel)
				aspectRatio = new AspectRatio(MaxHeight, MaxWidth, sourceImage.Height, sourceImage.Width-1);

			Image newImage = NewImage(sourceImage,aspectRatio,sourceImage.PixelFormat, MaxWidth, MaxHeight);
			Graphics g;
			try
			{
				g = Graphics.FromImage(newImage);
			}
			catch(OutOfMemoryException)
			{
				// try it with undefined pixel format and a new graphics object
				newImage  = NewImage(sourceImage,aspectRatio,PixelFormat.Undefined, MaxWidth, MaxHeight);
				g = Graphics.FromImage(newImage);
			}
			g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
			g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
			g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            
			g.ScaleTransform(aspectRatio.NewRatio, aspectRatio.NewRatio, System.Drawing.Drawing2D.MatrixOrder.Append);
			g.DrawImage(sourceImage, 0,0 );
			g.Dispose();
			return newImage; 
		}
		#endregion
		/*******************************GRAY SCALE IMAGE*******************************/
		public static Image GreyScale(System.Drawing.Image sourceImage)
		{
			ColorMatrix cm = new ColorMatrix(new float[][]{
				new float[]{1/3f,1/3f,1/3f, 0.00f, 0f},//red scale factor
				new float[]{1/3f,1/3f,1/3f, 0.00f, 0f},//green scale factor
				new float[]{1/3f,1/3f,1/3f, 0.00f, 0f},//blue scale factor
				new float[]{0.00f, 0f, 0f, 1, 0},//alpha scale factor
				new float[]{0f, 0f, 0f, 0f, 1}//RGB translate amounts pro-rated each from 0.0 to 1.0
			});
			Image useImage;
			useImage = CloneForColorMatrix(sourceImage);//make a copy of image

			ApplyColorMatrix(useImage, cm);
			return useImage;
		}

		/*******************************COLOR INVERTION*******************************/
		public static Image InvertColor(System.Drawing.Image sourceImage)
		{
			ColorMatrix cm = new ColorMatrix(new float[][]{
				new float[]{-1,0,0,0,0},//red scale factor
				new float[]{0,-1,0,0,0},//green scale factor
				new float[]{0,0,-1,0,0},//blue scale factor
				new float[]{0,0,0,1,0},//alpha scale factor
				new float[]{1,1,1,0,1}//RGB translate amounts pro-rated each from 0.0 to 1.0
			});

			Image useImage;
			useImage = CloneForColorMatrix(sourceImage);//make a copy of image
			ApplyColorMatrix(useImage, cm);
			return useImage;
		}
		/*******************************Rotating*******************************/
		public static Image RotateFlip(System.Drawing.Image sourceImage, RotateFlipType rotateFlipType)
		{
			Image useImage;
			useImage = (Image)sourceImage.Clone();//make a copy of image
			useImage.RotateFlip(rotateFlipType);
			return useImage;
		}

		public static Image CropImage(Image sourceImage, Rectangle cropRect)
		{
			Image useImage;
			if(cropRect.Width >0 && cropRect.Height>0)
			{
				Bitmap bitMap = new Bitmap(cropRect.Width,cropRect.Height);
				useImage = bitMap;

				Graphics theGraphicsObj = Graphics.FromImage(useImage);

				// Figure out crop location and region of the cropping rectangle
				Rectangle destRect = new Rectangle(0,0,cropRect.Width,cropRect.Height);

				// Draw the portion of the image specified by the cropping rectangle
				theGraphicsObj.DrawImage(sourceImage, 
					destRect,
					cropRect.X,
					cropRect.Y,
					cropRect.Width,
					cropRect.Height,
					GraphicsUnit.Pixel);
				theGraphicsObj.Dispose();
			}
			else
			{
				useImage = (Image)sourceImage.Clone();//make a copy of image
			}
			return useImage;
		}

		public static Image ThumbnailImage(Image sourceImage)
		{
			Image useImage;
			useImage = (Image)sourceImage.Clone();//make a copy of image
		
			Image thumbnail = useImage.GetThumbnailImage(95,125,null,IntPtr.Zero);//95x125 max size
			useImage.Dispose();
			return thumbnail;
		}

		public static Image ThumbnailImage(Image sourceImage, int thumbWidth, int thumbHeight)
		{
			Image useImage;
			useImage = (Image)sourceImage.Clone();//make a copy of image
		
			Image thumbnail = useImage.GetThumbnailImage(thumbWidth,thumbHeight, null, IntPtr.Zero);
			useImage.Dispose();
			return thumbnail;
		}

		/*******************************ADJUST SATURATION, CONTRAST, BRIGHTNESS OF COLORS*******************************/
		
		/*
		 The identity matrix

		  1   0   0   0   0
		  0   1   0   0   0
		  0   0   1   0   0
		  0   0   0   1   0
		  0   0   0   0   1

		  Adjustments of color values are made by changing the first three numbers in
		  the fifth row (the translate row). A positive number adds more of that color,
		  a negative number takes it away. Saturation and contrast are adjusted by
		  changing the scale factors of the red, green and blue rows.
		 */
		public static System.Drawing.Image AdjustColorValues(Image sourceImage, EAdjustColorValue eAdjustColor, float degree)
		{
			ColorMatrix cm = new ColorMatrix(CM_IDENTITY);

			Image useImage;  //holds the cloned copy of the original untouched
			useImage = CloneForColorMatrix(sourceImage);//make a copy of image
			
			//////////////////////////////////
			float rawDegree = degree;
			degree = AdjustColorDegree(eAdjustColor,degree); // since reusing same functionality for some different colors the degree becomes offset
			if(rawDegree != 0.0f) // if no adjustment occurs then it would be a waste of time to run the lines through the switch statements
			{
				switch(eAdjustColor)
				{
					case EAdjustColorValue.Saturate:
					case EAdjustColorValue.Desaturate:
						SetupSaturationMatrix(eAdjustColor, degree, cm);
						break;
					case EAdjustColorValue.MoreRed:
						cm[CM_W+CM_R,CM_R] =  degree;
						cm[CM_W+CM_R,CM_G] =  -degree;
						cm[CM_W+CM_R,CM_B] =  -degree;
						break;
					case EAdjustColorValue.MoreGreen:
						cm[CM_W,CM_G] =  degree;
						cm[CM_W,CM_R] =  -degree;
						cm[CM_W,CM_B] =  -degree;
						break;
					case EAdjustColorValue.MoreBlue:
						cm[CM_W,CM_B] =  degree;
						cm[CM_W,CM_G] =  -degree;
						cm[CM_W,CM_R] =  -degree;
						break;
					case EAdjustColorValue.MoreCyan:
						cm[CM_W,CM_G] =  degree;
						cm[CM_W,CM_B] =  degree;
						cm[CM_W,CM_R] =  -degree;
						break;
					case EAdjustColorValue.MoreYellow:
						cm[CM_W,CM_R] = degree;
						cm[CM_W,CM_G] = degree;
						cm[CM_W,CM_B] =  -degree;
						break;
					case EAdjustColorValue.MoreMagenta:
						cm[CM_W,CM_R] = degree;
						cm[CM_W,CM_B] = degree;
						cm[CM_W,CM_G] =  -degree;
						break;
					case EAdjustColorValue.IncreaseContrast:
					case EAdjustColorValue.DecreaseContrast:
						SetupContrastMatrix(degree, cm);
						break;
					case EAdjustColorValue.MakeDarker:
					case EAdjustColorValue.MakeLighter:
						cm[CM_W,CM_R] = degree;
						cm[CM_W,CM_G] = degree;
						cm[CM_W,CM_B] = degree;
						break;
				}
				ApplyColorMatrix(useImage, cm);
			}
			


			return useImage; 

		}

		/// <summary>
		/// Adjust the color matrix so that is applies a color over another (for example black text to red text)
		/// This only gets rid of all the other colors.
		/// </summary>
		public static Image AdjustToColor(Image sourceImage, Color adjustColor)
		{
			//load image to use and color matrix to use
			Image useImage = CloneForColorMatrix(sourceImage);
			ColorMatrix cm = new ColorMatrix(CM_IDENTITY);

			///////////////////////////////////
			//Translate the color in so that the white areas transparent to the color scheme transparent
			cm[CM_W+CM_R,CM_R] = adjustColor.R/255f;//so if a value is passed in darker red, then the whole color matrix is dimmed down, but what about the translate row, we do not know how bright the color is, so we set it to a specific color value.
			cm[CM_W,CM_G] = adjustColor.G/255f;
			cm[CM_W,CM_B] = adjustColor.B/255f;
			
			//Translate the color to the color specified for only those non-transparent colors
			cm[CM_R,CM_R] = adjustColor.R/255f;
			cm[CM_G,CM_G] = adjustColor.G/255f;
			cm[CM_B,CM_B] = adjustColor.B/255f;

			ApplyColorMatrix(useImage, cm);
			////////////////////////////////////////
			return useImage;
		}
		////////////////////////////////////////////////////////////////////////
		
		#region horizontal and vertical color degree
		/// <summary>
		/// Method sets up the Contrast Color Matrix
		/// 
		/// The identity matrix
		///   1   0   0   0   0
		///   0   1   0   0   0
		///   0   0   1   0   0
		///   0   0   0   1   0
		///   0   0   0   0   1
		///   Change the colors by passing in the start point (watch out you might go too far off
		///   and have white or black colors)
		/// </summary>
		private static void SetupContrastMatrix(float degree, ColorMatrix cm)
		{
			float d = (1f - degree) / 2;
			cm[CM_R,CM_R]			= cm[CM_G,CM_G] = cm[CM_B,CM_B] = degree;//horizontal set
			cm[CM_W,CM_R]	= cm[CM_W,CM_G] = cm[CM_W,CM_B] = d;//vertical set
		}//end SetupContrastMatrix

		/// <summary>
		/// Method sets up the Saturation Color Matrix using the luminance weights
		/// 
		/// The identity matrix
		///   1   0   0   0   0
		///   0   1   0   0   0
		///   0   0   1   0   0
		///   0   0   0   1   0
		///   0   0   0   0   1
		///   Change the degree by passing in the first point (watch out you might switch all the colors to white or black)
		/// </summary>
		private static void SetupSaturationMatrix(EAdjustColorValue eAdjustColor, float degree, ColorMatrix cm)
		{
			//set up the saturation etc...
			float d1 = (1.0f - degree) * LUM_R;
			float d2 = (1.0f - degree) * LUM_G;
			float d3 = (1.0f - degree) * LUM_B;

			cm[0,0] = d1 + degree;
			cm[0,1] = d1;
			cm[0,2] = d1;
			cm[1,0] = d2;
			cm[1,1] = d2 + degree;
			cm[1,2] = d2;
			cm[2,0] = d3;
			cm[2,1] = d3;
			cm[2,2] = d3 + degree;
		}

		/// <summary>
		/// Method applies the colors to the image
		/// </summary>
		/// <param name="image"></param>
		/// <param name="cm"></param>
		private static void ApplyColorMatrix(Image image, ColorMatrix cm)
		{
			ImageAttributes ia = new ImageAttributes();
			Graphics g = Graphics.FromImage(image);
			ia.SetColorMatrix(cm);
			Rectangle rc = new Rectangle( 0, 0, image.Width, image.Height);
			g.DrawImage( image, rc, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, ia);
			g.Dispose();
		}

		private static Image CloneForColorMatrix(Image sourceImage)
		{
			if((sourceImage.PixelFormat & PixelFormat.Indexed) == 0)
				return (Image)sourceImage.Clone();
			Bitmap bitmap = new Bitmap(sourceImage);
			bitmap.SetResolution(sourceImage.HorizontalResolution, sourceImage.VerticalResolution);
			return bitmap;
		}
		#endregion
		
		#region Misc methods that are used to calculate  the different properites
		/// <summary>
		/// For saturation and contrast the degree is converted to the scale factor used in
		/// the color matrix. For making darker the degree is made negative. All other
		/// adjustments keep the degree as it is.
		/// </summary>
		private static float AdjustColorDegree(EAdjustColorValue eAdjustColor, float degree)
		{
			switch(eAdjustColor)
			{
				case EAdjustColorValue.Desaturate:
				case EAdjustColorValue.Saturate:
				case EAdjustColorValue.DecreaseContrast:
				case EAdjustColorValue.IncreaseContrast:
					if(degree < 0)
					{
						if(eAdjustColor == EAdjustColorValue.Desaturate || eAdjustColor == EAdjustColorValue.DecreaseContrast)
							eAdjustColor = EAdjustColorValue.Saturate;
						else
							eAdjustColor = EAdjustColorValue.Desaturate;
					
						degree = Math.Abs(degree);
					}
					if(eAdjustColor == EAdjustColorValue.Saturate || 
						eAdjustColor == EAdjustColorValue.IncreaseContrast)
						degree = (degree * 2.0f) +1;//Offered to number between 1.0f and 3.0f
					else
						degree = 1.0f - degree;//offered a number between 0.0f and 1.0f
					break;
				case EAdjustColorValue.MoreRed:
				case EAdjustColorValue.MoreGreen:
				case EAdjustColorValue.MoreBlue:
				case EAdjustColorValue.MoreYellow:
				case EAdjustColorValue.MoreCyan:
				case EAdjustColorValue.MoreMagenta:
				case EAdjustColorValue.MakeLighter:
					break;
				case EAdjustColorValue.MakeDarker:
					degree = -degree;//make negative
					break;
			}
			return degree;
		}//end AdjustColorDegree


		#endregion

		public static Image CreateImageFromText(string convertMeToImage, Font font, Color textColor, Color backColor, int maxCharsPerLine,int maxLinesInImage)
		{
			// First create image and draw text on it. 
			string[] lines = BreakStringIntoLinePieces(convertMeToImage.Replace("\r\n","\n"),
				maxCharsPerLine,maxLinesInImage);

			Size imageSize = GetImageSize(font,lines);

			Image img = new Bitmap(imageSize.Width,imageSize.Height); 
			using(Graphics g = Graphics.FromImage(img))
			{
				g.Clear(backColor); 

					using(Brush txtBrush = new SolidBrush(textColor))
				{
					int height = lines.Length == 0 ? imageSize.Height : imageSize.Height/lines.Length; 
					for (int i = 0; i < lines.Length; i++) 
						g.DrawString(lines[i],font,txtBrush,(float)1,(float)(height*i+1)); 

					g.Save(); 
				}
			}

			return img; 
		}

		/// <summary>
		/// Calculate the image size that will be needed to contain all the lines.
		/// </summary>
		private static Size GetImageSize(Font font, string[] lines)
		{
			// calculate the maximum length 
			float maxlength = 50; 
			float lineHeight = 10; 
			int nmbrOfLines = lines == null || lines.Length == 0 ? 1 : lines.Length; 

			if(lines != null && lines.Length > 0)
			{
				using(Image img = new Bitmap(1,1)) // create dummy image for calculation 
				{
					using(Graphics g = Graphics.FromImage(img))
					{
						foreach(string l in lines)
						{
							SizeF len = g.MeasureString(l, font);  // get length 
							if(maxlength < len.Width) maxlength = len.Width;  // maximum 
							if(lineHeight < len.Height) lineHeight = len.Height;
						}
					}
				}
			}

			return new Size((int)maxlength+15, ((int)lineHeight+4)*nmbrOfLines); 
		}


		/// <remarks>
		/// Splits a string into lines that are each little than or equial to the maxCharsPerLine.
		/// It will try to break at a newline or return character.  If it cannot find one, it will assume
		/// that a space is just as good. If there are no spaces then it breaks and puts a "-" at the end of the 
		/// chunk of line and moves on.
		/// </remarks>
		private static string[] BreakStringIntoLinePieces(string convertMeToImage, int maxCharsPerLine, int maxLinesInImage)
		{
			System.Collections.Generic.List<string> retVal = new System.Collections.Generic.List<string>();

			string workingString = convertMeToImage.TrimEnd();

			while(workingString.Length > 0)
			{
				int breakPos = FindBreakPos(workingString, maxCharsPerLine);

				//because I'm only working with a substring of the workingString. if it finds a newline,
				//I need to be positive that the position of the newline is the right character.
				if(breakPos == workingString.Length) //Oops it found nothing return everything
				{
					retVal.Add(workingString);
					break;
				}
				else if(workingString[breakPos] == '\n' || workingString[breakPos] == '\r')//found newline or hard return
				{
					retVal.Add(workingString.Substring(0,breakPos));
					workingString = workingString.Substring(breakPos+1);
				}
				else if(breakPos < maxCharsPerLine - 10) //we have to break a word in 2....
				{
					retVal.Add(workingString.Substring(0,maxCharsPerLine-1) + "-");//leave room for the hyphen
					workingString = workingString.Substring(maxCharsPerLine-1);
				}
				else 
				{
					retVal.Add(workingString.Substring(0,breakPos));
					workingString = workingString.Substring(breakPos);
					workingString = workingString.Trim();
				}
				
				if(retVal.Count >= maxLinesInImage)
				{
					break;
				}
			}
			return retVal.ToArray();
		}

		private static int FindBreakPos(string parseMe, int maxCharsPerLine)
		{
			//find newlines or okay hard return for char length and return that
			int foundPos = parseMe.IndexOfAny(new char[]{'\n','\r'});
			if(foundPos != -1 && foundPos < maxCharsPerLine) return foundPos;

			//nothing found return whole beginning length
			if(parseMe.Length <= maxCharsPerLine) return parseMe.Length;

			//found nothing so return the last space in passed in string
			foundPos = maxCharsPerLine; 
			while(foundPos-->0 )
			{
				if(char.IsWhiteSpace(parseMe[foundPos])) 
				{
					return foundPos;
				}
			}

			//no whitespace found
			return 0;
		}
	}
}
