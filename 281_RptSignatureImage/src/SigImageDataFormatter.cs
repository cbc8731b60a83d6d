/*
 * Turns the gathered signature-and-image request into the typed dataset that the signature report
 * binds to. FormatData must run before SigImageDataSet is read: it creates a new dataset and adds
 * one MainData row of layout flags. Then, for each ISigImage, it adds one Signature row and one or
 * more Images rows. Signature images are used as stored bitmap bytes, or are rendered from ink
 * strokes onto a white background through RallatoInk. Document images are drawn onto a white
 * canvas, scaled and centered to suit the page layout setting, and encoded to bytes. The print
 * settings pass straight through from the gathered data.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Rallato.Common;
using Rallato.Common.Reports;
using Rallato.ReportBase;
using Rallato.Common.Documents;
using Microsoft.Ink;

namespace RptSignatureImage
{
	/// <summary>
	/// This class formats the data for use in the report
	/// </summary>
	internal class SigImageDataFormatter
	{
		private SigImageDataForGathering m_gatheredData;
		private SigImageDataSet					 m_sigImageDataSet;
		private DataTable								 m_signatureDataTable;
		private DataTable								 m_imageDataTable;
		private DataTable								 m_mainDataTable;
		/// <summary>
		/// Starts at 1 but is replaced with PageNumberStart in FillSignatureData, so every Images
		/// row written after it carries that value too.
		/// </summary>
		private int										 m_DocumentID;

		/// <summary>
		/// This formats the data
		/// </summary>
		public SigImageDataFormatter(SigImageDataForGathering data)
		{
			m_gatheredData		= data;
			m_sigImageDataSet = null;
			m_DocumentID			= 1;
		}

		/// <summary>
		/// This module does the actual work....
		/// formats the data in a way that CR wants!
		/// </summary>
		public void FormatData()
		{
			// Each call builds a fresh dataset, so rows from an earlier call are not carried over;
			// MainData is filled before the per-item tables.
			m_sigImageDataSet = new SigImageDataSet();
			FillMainData();
			FillSigImageListData();
		}

		/// <summary>
		/// This returns the data
		/// </summary>
		public SigImageDataSet SigImageDataSet
		{
			get {return m_sigImageDataSet;}
		}

		/// <summary>
		/// This holds the starting page
		/// </summary>
		public int FromPage
		{
			get {return m_gatheredData.FromPage;}
		}

		/// <summary>
		/// This holds the ending print
		/// </summary>
		public int ToPage
		{
			get {return m_gatheredData.ToPage;}
		}

		/// <summary>
		/// This holds the number of copies desired
		/// </summary>
		public int Copies
		{
			get {return m_gatheredData.Copies;}
		}

		/// <summary>
		/// Is this to be collated?
		/// </summary>
		public bool Collate
		{
			get {return m_gatheredData.Collate;}
		}

		/// <summary>
		/// This holds the selected printer name
		/// </summary>
		public string PrinterSelected
		{
			get {return m_gatheredData.PrinterSelected;}
		}

		/// <summary>
		/// This holds the setting on how the users want the printout to show up
		/// </summary>
		public EDCPrinterPageLayoutSettings PageLayoutSettings
		{
			get{return m_gatheredData.DocSigImageList.PageLayoutSetting;}
		}

		private void FillSigImageListData()
		{
			// For each item, the Signature row is written before the Images rows, so the Images
			// rows see the DocumentID that was just set.
			foreach(ISigImage iSigImage in m_gatheredData.DocSigImageList.ISigImageList)
			{
				FillSignatureData(iSigImage);
				FillImageData(iSigImage);
			}

			// For a non-empty list this value was already set inside the loop, so this assignment
			// only changes m_DocumentID when the list is empty.
			m_DocumentID = m_gatheredData.DocSigImageList.PageNumberStart;
		}

		private void FillSignatureData(ISigImage sigImage)
		{
			m_signatureDataTable = m_sigImageDataSet.Tables["Signature"];
			DataRow row	= m_signatureDataTable.NewRow();
			row["Description"] = sigImage.SigDescription;
			row["Note"]				 = "Note: " + sigImage.SigNote;
			row["Name"]				 = sigImage.SigName;
			row["Date"]				 = Utilities.GetDateString(sigImage.SigDate);

			//Get the Bytes out
			System.Drawing.ImageConverter IC = new System.Drawing.ImageConverter();
			byte[] b = new byte[sigImage.SigImageWidth * sigImage.SigImageHeight];
			b = sigImage.SigImage;

			//Dont need to convert the bytearray returned, its an array of bytes from the method call, Its easier and safter to assign it as is
			if(sigImage.SigDataType == ESignatureDataType.Bitmap)
				row["SigImage"] = b;
			else //get ink image
				row["SigImage"] = this.GetImageBytes(sigImage);


			//only use the Document ID from the m_gatheredData.DocSigImageList.PageNumberStart
			m_DocumentID			  = m_gatheredData.DocSigImageList.PageNumberStart;
			row["DocumentID"]		  = m_DocumentID;

			m_signatureDataTable.Rows.Add(row);
		}

		private byte[] GetImageBytes(ISigImage sigImage)
		{
			byte[] imageBytes = null;
			if(this.m_gatheredData != null && sigImage.SigDataType == ESignatureDataType.InkStrokes)
			{  
                Ink ink = new Ink();
                // Ink.Load parses the stored bytes as serialized ink, so on this path SigImage
                // holds stroke data rather than picture bytes.
                ink.Load(sigImage.SigImage);

				System.Drawing.Image image = new System.Drawing.Bitmap(sigImage.SigImageWidth, sigImage.SigImageHeight);
					
				System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image);
				// The bitmap is painted white first, so the strokes are overlaid on white rather
				// than on the new bitmap's transparent pixels.
				g.FillRectangle(new SolidBrush(Color.White), 0, 0, sigImage.SigImageWidth, sigImage.SigImageHeight);
				g.Dispose();

				RallatoInk myInk = new RallatoInk(ink, image);
				// Passing false skips RallatoInk's fixed-ratio scaling, so the strokes are drawn
				// at their own coordinates on a canvas of the stored signature size.
				imageBytes = myInk.GetOverlayImageBytes(false);
			}

			//in case the user has no signature
			if(imageBytes == null)
			{
				// This runs when the entry is not InkStrokes or when RallatoInk returned null, so
				// the row receives a four-byte array instead of null.
				imageBytes = new byte[4];
				//Set to white in case image couldn't be read for some reason
				for(int count = 0; count < 4; count++)
				{
					imageBytes[count] = 255;
				}
			}
			return imageBytes;
		}

		private void FillMainData()
		{
			m_mainDataTable = this.m_sigImageDataSet.Tables["MainData"];
			DataRow row = m_mainDataTable.NewRow();
			row["IncludeFooters"] = m_gatheredData.DocSigImageList.IncludeFooters;

			// Only OneThirdPage sets threeImagePage; FitToPage and ActualSize both leave it false.
			if(m_gatheredData.DocSigImageList.PageLayoutSetting == EDCPrinterPageLayoutSettings.OneThirdPage)
				row["threeImagePage"] = true;
			else
				row["threeImagePage"] = false;
			
			m_mainDataTable.Rows.Add(row);

		}

		private void FillImageData(ISigImage sigImage)
		{			
			int count = 0;

			m_imageDataTable = m_sigImageDataSet.Tables["Images"];
			// An item with no images still gets one Images row with ImageID 0 and no picture, so
			// its first date and field text still reach the report.
			if(sigImage.ImageArray.Count < 1)
			{
				DataRow row = m_imageDataTable.NewRow();
				row["DocImage"] = null;
				row["ImageID"] = 0;
				if(sigImage.DateArray.Count > count)
					row["Date"] = Utilities.GetDateString(sigImage.DateArray[count]);
				else
					row["Date"] = String.Empty;

				if(sigImage.FieldNameArray.Count > count)
					row["Field2"] = sigImage.FieldNameArray[count] + ": ";
				else
					row["Field2"] = String.Empty;

				if(sigImage.FieldValueArray.Count > count)
					row["Field2Value"] = sigImage.FieldValueArray[count];
				else
					row["Field2Value"] = String.Empty;

				//only use the Document ID from the m_gatheredData.DocSigImageList.PageNumberStart
				row["DocumentID"]		  = m_DocumentID;

				m_imageDataTable.Rows.Add(row);
			}
			else
			{
				count = 0;
				int imageSize;
				byte[] imageBytes = null;
				for(; count < sigImage.ImageArray.Count; count++)
				{
					DataRow row = m_imageDataTable.NewRow();

					// Bitmap takes width first, so the default canvas is 2989 wide and 3800 tall,
					// and OneThirdPage gives 1306 by 1272. The code after this reads tempImage's
					// own Width and Height.
					int height	= 2989;
					int width		= 3800;
					if(m_gatheredData.DocSigImageList.PageLayoutSetting == EDCPrinterPageLayoutSettings.OneThirdPage)
					{
						height = 1306;
						width  = 1272;
					}
					Bitmap tempImage = new Bitmap(height, width);
					tempImage.SetResolution(96,96);
					System.Drawing.Image image = tempImage;
					Graphics g = Graphics.FromImage(image);
					g.FillRectangle(new SolidBrush(Color.White), 0, 0, tempImage.Width, tempImage.Height);
					Matrix myMatrix = new Matrix();
					myMatrix.Reset();
					float newTopTranslation		= 0;
					float newleftTranslation	= 0;
					float yScale				= (float)tempImage.Height / (float)sigImage.ImageArray[count].Height;
					float xScale				= (float)tempImage.Width / (float)sigImage.ImageArray[count].Width;
					float tempScale				= 1.0F;
					if(m_gatheredData.DocSigImageList.PageLayoutSetting == EDCPrinterPageLayoutSettings.FitToPage ||
						m_gatheredData.DocSigImageList.PageLayoutSetting == EDCPrinterPageLayoutSettings.OneThirdPage)
					{
						// When the canvas is proportionally taller than the picture, the width
						// limits the scale and the picture is centered vertically. For example,
						// with a 2989 by 3800 canvas and a 1000 by 500 picture, 1.27 is greater
						// than 0.5, so the scale is about 2.989. The scaled height is about 1494,
						// and the top offset is (3800 - 1494) / 2, about 1153.
						if(((float)tempImage.Height / (float)tempImage.Width ) > ((float)sigImage.ImageArray[count].Height / (float)sigImage.ImageArray[count].Width))
						{
							tempScale = xScale;
							//Center the image vertically
							newTopTranslation = (tempImage.Height - sigImage.ImageArray[count].Height * tempScale) / 2; 
							newTopTranslation = Math.Abs(newTopTranslation);
						}
						else
						{
							tempScale = yScale;
							//Center the image horizontally
							newleftTranslation = (tempImage.Width - sigImage.ImageArray[count].Width * tempScale) / 2; 
							newleftTranslation = Math.Abs(newleftTranslation);
						}
					}
					// The scale is passed as a whole percent, so the fraction is truncated: 2.989
					// becomes 298%. In ActualSize, tempScale stays 1.0, which gives a same-size
					// copy.
					System.Drawing.Image scaledImage = ScaleByPercent(sigImage.ImageArray[count], (int)(tempScale * 100));
					if(m_gatheredData.DocSigImageList.PageLayoutSetting == EDCPrinterPageLayoutSettings.FitToPage ||
						m_gatheredData.DocSigImageList.PageLayoutSetting == EDCPrinterPageLayoutSettings.OneThirdPage)
					{
						// The offset computed above shifts the scaled picture so that it sits
						// centered on the white canvas before the canvas is encoded.
						myMatrix.Translate(newleftTranslation, newTopTranslation);
						g.Transform = myMatrix;
						g.DrawImage(scaledImage, 0, 0);
						g.Dispose();
						imageSize = tempImage.Height;
						imageBytes			 = new byte[tempImage.Width * imageSize];
						System.Drawing.ImageConverter IC = new System.Drawing.ImageConverter();
						imageBytes			 = (byte[])IC.ConvertTo(tempImage, imageBytes.GetType());
					}
					else if(m_gatheredData.DocSigImageList.PageLayoutSetting == EDCPrinterPageLayoutSettings.ActualSize)
					{
						// ActualSize encodes the scaled copy itself, without the white canvas or
						// any centering.
						imageSize			 = scaledImage.Height;
						imageBytes			 = new byte[scaledImage.Width * imageSize];
						System.Drawing.ImageConverter IC = new System.Drawing.ImageConverter();
						imageBytes			 = (byte[])IC.ConvertTo(scaledImage, imageBytes.GetType());
					}

					// The Graphics object and the bitmaps for each image are released inside the
					// loop; the encoded byte array is managed memory and stays valid afterwards.
					g.Dispose();
					scaledImage.Dispose();
					tempImage.Dispose();
					row["DocImage"] = imageBytes;
					// IDs count from 1 here, leaving 0 to mark the placeholder row for an item
					// without images.
					row["ImageID"] = count + 1;
					// The date and field arrays may be shorter than ImageArray; an index past
					// their end gives an empty string instead of an out-of-range read.
					if(sigImage.DateArray.Count > count)
						row["Date"] = Utilities.GetDateString(sigImage.DateArray[count]);
					else
						row["Date"] = String.Empty;

					if(sigImage.FieldNameArray.Count > count)
						row["Field2"] = sigImage.FieldNameArray[count] + ": ";
					else
						row["Field2"] = String.Empty;

					if(sigImage.FieldValueArray.Count > count)
						row["Field2Value"] = sigImage.FieldValueArray[count];
					else
						row["Field2Value"] = String.Empty;

					//only use the Document ID from the m_gatheredData.DocSigImageList.PageNumberStart
					row["DocumentID"]		  = m_DocumentID;

					m_imageDataTable.Rows.Add(row);
				}
			}
		}

		/// <summary>
		/// Scales an image by the percentage, percent
		/// </summary>
		private static System.Drawing.Image ScaleByPercent(System.Drawing.Image imgPhoto, int Percent)
		{
			// Percent is divided by 100, and the new sizes are truncated; for example, 150 on a
			// 101 by 50 image gives 151 by 75.
			float nPercent = ((float)Percent/100);
			int sourceWidth = imgPhoto.Width;
			int sourceheight = imgPhoto.Height;
			int destX = 0;
			int destY = 0;

			int destWidth = (int)(sourceWidth * nPercent);
			int destHeight = (int)(sourceheight * nPercent);

			Rectangle rect = new Rectangle(0, 0, destWidth, destHeight);
			Rectangle rectsource = new Rectangle(destX,destY,sourceWidth,sourceheight);


			// The output is always 24-bit RGB at 96 DPI whatever the source format, so any alpha
			// channel in the source is dropped.
			Bitmap bmPhoto = new Bitmap(destWidth, destHeight, PixelFormat.Format24bppRgb);
			bmPhoto.SetResolution(96, 96);

			Graphics grPhoto = Graphics.FromImage(bmPhoto);
			grPhoto.InterpolationMode = InterpolationMode.HighQualityBicubic;

			// Drawing the whole source rectangle into the smaller or larger destination rectangle
			// performs the resize, using the bicubic mode set above.
			grPhoto.DrawImage(imgPhoto, rect,rectsource,GraphicsUnit.Pixel);

			grPhoto.Dispose();
			return bmPhoto;
		}
	}
}
