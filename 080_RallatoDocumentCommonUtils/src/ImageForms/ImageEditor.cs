using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using System.Runtime.InteropServices;
using System.Linq;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Controls;
using Rallato.Imaging;
using Rallato.Document.CommonUtils.CaptureDevices;
using Rallato.Common.Documents;

namespace Rallato.Document.CommonUtils.ImageForms
{
	/// <summary>
	/// Image editor control that supports cropping, filtering, undoing
	/// </summary>
	public class ImageEditor : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Raised from AssignImageToPictureControl with UndoAll while the undo stack is empty, and
		/// with Imported otherwise.
		/// </summary>
		public event ImageChanged ImageChangedEvent;
		public delegate void ImageChanged(EImageStack reason);

		/// <summary>
		/// Undo stack that reports count changes: Push raises 1, Clear raises 3, and Pop raises 3
		/// only when it empties the stack.
		/// </summary>
		private class ImageStacker : Stack<Image>
		{
			public event StackCountChanged StackCountChangedEvent;
			public delegate void StackCountChanged(int reason);

			public new void Push(Image i)
			{
				base.Push(i);
				if (StackCountChangedEvent != null)
					StackCountChangedEvent(1);
			}

			/// <summary>
			/// Unlike Stack&lt;T&gt;.Pop this returns null on an empty stack instead of throwing;
			/// UndoChange relies on that to fall back to the original image.
			/// </summary>
			public new Image Pop ()
			{
				Image i = null;
				if (Count > 0)
				{
					i = base.Pop();
					if (StackCountChangedEvent != null)
					{
						int reason = 2;
						if (Count == 0)
						{
							reason = 3;
							StackCountChangedEvent(reason);
						}
					}
				}
				return (i);
			}

			public new void Clear()
			{
				base.Clear();
				if (StackCountChangedEvent != null)
					StackCountChangedEvent(3);
			}
		}
		/// <summary>
		/// Most undo steps kept; AddImageToStack drops the oldest entry once this many are stored.
		/// </summary>
		private const int UNDO_STACK_SIZE = 8;
		private Image m_originalImage = null;
		private bool m_maintainAspectRatio = true;
		private ZoomPreviewFactor m_zoomFactor = new ZoomPreviewFactor (EZoomPreviewType.None);
		
		//Undo stack
		private ImageStacker m_imageStack;

		//Cropping
		private Image m_image1 = null;
		private Rectangle m_oldClipRect;
		private Rectangle m_imageViewRect;
		private Rectangle m_selectionRect;
		private Rectangle m_tmpSelectRect;
		private bool m_croppingImage = false;
		private Cursor m_oldCursor = System.Windows.Forms.Cursors.Arrow;
		private Image m_unmarkedImage = null;
		private string m_waterMarkString = null;
		private Image _clonedCopy = null;

		//To prevent Image loop when setting picturebox to autosize
		private bool m_insideSizing = false;

		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox ultraPictureBox1;

		public ImageEditor()
		{
			InitializeComponent();
			m_originalImage = null;
			m_image1 = null;
			m_croppingImage = false;
			m_oldCursor = Cursors.Arrow;
			m_imageStack = new ImageStacker();
			m_maintainAspectRatio = true;

			// Enabled autoscroll for control
			this.HScroll = true;
			this.VScroll = true;

			// Setup the colors for the background
			ultraPictureBox1.Appearance.BackColor = DCSettingsManager.DisplayColor_Top;
			ultraPictureBox1.Appearance.BackColor2 = DCSettingsManager.DisplayColor_Bottom;
			ultraPictureBox1.Appearance.BackGradientAlignment = GradientAlignment.Form;
			ultraPictureBox1.Appearance.BackGradientStyle = GradientStyle.Vertical;
			ultraPictureBox1.Click += new System.EventHandler(ultraPictureBox1_Click);
			// The subscription is on a static event, so the settings manager holds a reference to
			// this control until Dispose removes it.
			DCSettingsManager.DCSettingsChangedEvent += new DCSettingsManager.DCSettingChanged (DCSettingsManager_DCSettingsChangedEvent);
		}

		private void ultraPictureBox1_Click(object sender, EventArgs e)
		{
			// Forwards so a click on the picture box raises this control's Click.
			OnClick(e);
		}

		/// <summary>
		/// Determines if the image is different than when it was originally created
		/// </summary>
		public bool ImageModified
		{
			get
			{
				// Stays true until every step is undone or UndoAll clears the stack, even if the
				// image now matches the original again.
				return (m_imageStack.Count > 0);
			}
		}

		public string WaterMark
		{
			get
			{
				return (m_waterMarkString);
			}
			set
			{
				if (m_waterMarkString != value)
				{
					m_waterMarkString = value;
					// Reassigning the unmarked image redraws the mark. AssignImageToPictureControl
					// reads its size when the mark is non-empty, so an image must be loaded before
					// a non-empty mark is set.
					AssignImageToPictureControl(m_unmarkedImage);
				}
			}
		}

		/// <summary>
		/// Central location for images to be set on the control
		/// </summary>
		/// <param name="i">Image to be shown in the control.</param>
		private void AssignImageToPictureControl (Image i)
		{
			// reset cloned copy so it'll be stale
			_clonedCopy = null;
			
			// Always keeps the plain version. The getter, clipboard, filters and undo all work
			// from it, so the mark never ends up in edited data.
			m_unmarkedImage = i;
			
			if (!string.IsNullOrEmpty(m_waterMarkString))
			{
				// Bottom-right eighth of the image; for 800x1000 the mark area is (700, 875, 100,
				// 125).
				Rectangle waterMarkSpot = new Rectangle (m_unmarkedImage.Width*7/8,
					m_unmarkedImage.Height*7/8,
					m_unmarkedImage.Width/8,
					m_unmarkedImage.Height/8);

				ultraPictureBox1.Image = ImageExporter.AddOrientationWatermark (m_unmarkedImage, m_waterMarkString, waterMarkSpot.Location, waterMarkSpot);

			}
			else
			{
				ultraPictureBox1.Image = m_unmarkedImage;
			}
			//If the image change event is en-livened then notify registered parties that the image has changed
			if (ImageChangedEvent != null)
			{
				// The first image after SetOriginalImage also reports UndoAll, because the stack
				// was just cleared.
				EImageStack reasonForImageUpdate = EImageStack.ImagePushed;
				if (m_imageStack.Count == 0)
					reasonForImageUpdate = EImageStack.StackCleared;
				ImageChangedEvent(reasonForImageUpdate);
			}
		}

		// Override paint background to use background image
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
			// Fills the whole client area with the same vertical gradient as the picture box.
			System.Drawing.Drawing2D.LinearGradientBrush lingb = new System.Drawing.Drawing2D.LinearGradientBrush (this.ClientRectangle,
				DCSettingsManager.DisplayColor_Top,
				DCSettingsManager.DisplayColor_Bottom,
				System.Drawing.Drawing2D.LinearGradientMode.Vertical);

			e.Graphics.FillRectangle (lingb, this.ClientRectangle);
			lingb.Dispose();
		}

		private void DCSettingsManager_DCSettingsChangedEvent(EDCSettingChangedItem changedItem)
		{
			if ((changedItem & EDCSettingChangedItem.DisplayColorChanged)!= 0)
			{
				ultraPictureBox1.Appearance.BackColor = DCSettingsManager.DisplayColor_Top;
				ultraPictureBox1.Appearance.BackColor2 = DCSettingsManager.DisplayColor_Bottom;
				this.Invalidate(true);
			}
		}

		/// <summary>
		/// Obtains a copy of the image being edited; setting it stores the current image for undo.
		/// Any modifications to the image must be through the provided interface methods.
		/// </summary>
		public Image Image
		{
			// Built once per assigned image and then reused, so every caller gets the same
			// instance until the next assignment. Returns null when no image is loaded.
			get
			{
				//In order to preserve the original file content creating a copy of it is in order
				
				if (_clonedCopy == null)
				{
					//Don't use the picture box image for pulling the image to assign
					//to the ImageGroup since we might be resizing the image in the control
					//and therefore changing it's size.  It's better to create a copy
					//of the original.
					_clonedCopy = this.CreateNewImage(m_unmarkedImage);
				}
				return _clonedCopy;
			}
			set
			{
				// A null value is ignored. The current image is pushed for undo before it is
				// replaced, and the value is copied so the caller keeps its own object.
				if (value != null)
				{
					// Remove crop marks
					EndCrop();
					
					//Push the only copy we have of the image onto the stack so that we can go "backwards"
					if (m_unmarkedImage != null)
					{
						AddImageToStack(m_unmarkedImage);
					}

					//Create a copy of the image to assign
					//to the cropping control.
					Image clone = this.CreateNewImage (value);
					AssignImageToPictureControl (clone);
				}
			}
		}

		/// <summary>
		/// Creates a new bitmap copy of the image with the same resolution
		/// </summary>
		/// <param name="imageToCopy">Image to copy</param>
		/// <returns>The copy, or null if no image was given</returns>
		public Image CreateNewImage(Image imageToCopy)
		{
			Image imageCopy = null;
			if (imageToCopy != null)
			{
				int imageWidth = imageToCopy.Width;
				int imageHeight = imageToCopy.Height;

				// The input must be a Bitmap, because the resolution is read through "as Bitmap".
				// Copying the resolution makes DrawImage at (0, 0) draw at 1:1 pixel size.
				imageCopy = new Bitmap(imageWidth, imageHeight);
				((Bitmap)imageCopy).SetResolution((imageToCopy as Bitmap).HorizontalResolution,
					(imageToCopy as Bitmap).VerticalResolution);

				Graphics g = Graphics.FromImage(imageCopy);
				g.DrawImage(imageToCopy, 0, 0);

				g.Dispose();
			}
			return imageCopy;
		}

		/// <summary>
		/// Imports an image, this will replace the existing image
		/// </summary>
		/// <returns>True if an image was imported</returns>
		public bool ImportFromFile(string initialDirectory, string filter, ref int filterIndex)
		{
			Image newImage = null;
			bool returnVal = false;
			//Remove Crop
			this.EndCrop();

			//Provide a dialog for the user to browse for the image
			newImage = DocumentImportDialog.GetSingleImage ();
			if (newImage != null)
			{
				ultraPictureBox1.MaintainAspectRatio = true;
				ultraPictureBox1.ScaleImage = ScaleImage.OnlyWhenNeeded;
				// With no image loaded this pushes null, which UndoChange handles like an empty
				// stack by falling back to the original.
				AddImageToStack (m_unmarkedImage);
								
				//Assign and resize the picture box to it's normal size
				AssignImageToPictureControl(newImage);
				returnVal = true;
			}
			return returnVal;
		}

		/// <summary>
		/// Places current picturelayer image on to the clipboard 
		/// </summary>
		public void CopyToClipboard()
		{
            // A clone goes to the clipboard so it never shares the object being edited; an image
            // must be loaded.
            Clipboard.SetDataObject(m_unmarkedImage.Clone(), false);
		}

		// copy specifies whether the data stays on the clipboard after the application exits
		public void CopyToClipboard(bool copy)
		{
            Clipboard.SetDataObject(m_unmarkedImage.Clone(), copy);
		}

		/// <summary>
		/// Pastes an image from the clip board
		/// </summary>
		/// <returns>True if an image was pasted false otherwise</returns>
		public bool PasteFromClipboard()
		{
			bool returnVal = false;
			IDataObject iData = Clipboard.GetDataObject();
			if (iData.GetDataPresent(DataFormats.Bitmap))
			{
				// autoConvert true lets other bitmap formats on the clipboard come back as an
				// Image.
				Image newImage = (Image)iData.GetData(DataFormats.Bitmap, true);
				AddImageToStack (m_unmarkedImage);
				AssignImageToPictureControl (newImage);
				returnVal = true;
			}
			return returnVal;
		}

		public void RotateFlipImage (RotateFlipType type)
		{
			EndCrop();
			if (m_unmarkedImage != null)
			{
				//Clone the image so we can undo if necessary
				Image i = this.CreateNewImage(m_unmarkedImage);
				//Rotate / Flip
				i.RotateFlip(type);
				AddImageToStack ( m_unmarkedImage);
				//Reassign the image
				AssignImageToPictureControl (i);
			}
		}

		/// <summary>
		/// Invert the colors of the image
		/// </summary>
		public void InvertColors()
		{
			EndCrop();
			// Make sure there is an image present
			Image i = m_unmarkedImage;
			if (i != null)
			{
				//Lock down the offending image 
				AddImageToStack ((Image)i.Clone());

				// call the invert color application
				AssignImageToPictureControl (ImageFilters.InvertColor (i));
			}
		}

		/// <summary>
		/// Convert the image colors to grey scale
		/// </summary>
		public void GreyScale()
		{
			EndCrop();
			// Make sure there is an image present
			Image i = m_unmarkedImage;
			if (i != null)
			{
				//Lock down the offending image 
				AddImageToStack ((Image)i.Clone());

				// call the grey scale application
				AssignImageToPictureControl (ImageFilters.GreyScale (i));
			}
		}

		/// <summary>
		/// Attempts to despeckel the loaded image
		/// </summary>
		public void Despeckel()
		{
			EndCrop();
			// Make sure there is an image present
			Image i = m_unmarkedImage;
			if (i != null)
			{
				//Lock down the offending image 
				AddImageToStack ((Image)i.Clone());

				AssignImageToPictureControl (ImageFilters.Despeckel (i, null));
			}
		}

		/// <summary>
		/// Enters into a thumbnailed view of the image, which allows 
		/// user to change brightness and contrast etc.
		/// </summary>
		public void ImageAdjustments()
		{
			// The dialog gets a copy; a null result leaves both the image and the undo stack
			// untouched.
			Image i = ImageAdjustmentsForm.Launch (CreateNewImage (m_unmarkedImage));
			if (i != null)
			{
				// Lock down the old image
				AddImageToStack (m_unmarkedImage);
				AssignImageToPictureControl (i);
			}
		}

		/// <summary>
		/// Starts cropping mode; the selection dragged with the mouse determines the area to keep
		/// </summary>
		public bool CropImage()
		{
			// save mouse cursor
			m_oldCursor = Cursor.Current;
			this.Cursor = Cursors.Cross;
			m_croppingImage = true;
			// The displayed image area is captured once here; MouseDown and CropImageRect both
			// measure against it.
			m_imageViewRect = CalculateImageViewRect();

			return true;
		}

		public void EndCrop()
		{
			m_croppingImage = false;
			if (m_oldCursor != null)
				this.Cursor = m_oldCursor;
		}

		/// <summary>
		/// Maps the dragged selection to image pixels. For an image 2000 wide shown 500 wide the
		/// factor is 4, so a 100-pixel drag keeps 400 pixels.
		/// </summary>
		private void CropImageRect()
		{
			double imageAspect = 1.0;

			// Take mouse click coordinates and convert them back to the image
			m_image1 = m_unmarkedImage;
			if (m_imageViewRect.Width > 0)
				imageAspect = (double)m_image1.Width/(double)m_imageViewRect.Width;

			// m_selectionRect is in screen coordinates. Subtracting the view offset and then
			// converting to client coordinates gives the offset from the displayed image's
			// top-left corner.
			Rectangle shiftedClickRect = new Rectangle (m_selectionRect.X - m_imageViewRect.X,
				m_selectionRect.Y - m_imageViewRect.Y,
				m_selectionRect.Width,
				m_selectionRect.Height);

			int x = (int)(ultraPictureBox1.RectangleToClient (shiftedClickRect).X * imageAspect);
			int w = (int)(m_selectionRect.Width * imageAspect);
			// A drag to the left gives a negative width; moving x to the far edge and flipping the
			// sign makes it a normal rectangle.
			if (w < 0)
			{
				x += w;
				w *= -1;
			}

			imageAspect = 1.0;
			if (m_imageViewRect.Height > 0)
				imageAspect = (double)m_image1.Height/(double)m_imageViewRect.Height;

			int y = (int)(ultraPictureBox1.RectangleToClient (shiftedClickRect).Y * imageAspect);
			int h = (int)(m_selectionRect.Height * imageAspect);
			if (h < 0)
			{
				y += h;
				h *= -1;
			}

			Rectangle cropRect = new Rectangle (x, y, w, h);
			
			//Verify that image cropping was selected
			if ((w > 0) && (h > 0))
			{
				// Draw crop image into new bitmap
				Image newImage = new Bitmap (cropRect.Width, cropRect.Height);
				Graphics newGraph = Graphics.FromImage(newImage);
				Rectangle destRect = new Rectangle (0, 0, cropRect.Width, cropRect.Height);

				// draw iamge onto new bitmapped image
				newGraph.DrawImage (m_image1, destRect, cropRect.X, cropRect.Y, cropRect.Width, cropRect.Height, GraphicsUnit.Pixel);
				newGraph.Dispose();

				//Lock down the undone image
				AddImageToStack( m_unmarkedImage);
				//Restack the new image
				m_image1 = newImage;
				AssignImageToPictureControl (m_image1);
				
				//When changing the size of the image in this way, the picturebox has to be rescaled
				//so that the external sizing isn't breaking the autosizing.
				SizePictureControl();
			}
		}

		/// <summary>
		/// Fits the image inside the box and centres it on the other axis. For an image 2000x1000
		/// in a 400x400 box the result is (0, 100, 400, 200). An image must be loaded.
		/// </summary>
		private Rectangle CalculateImageViewRect()
		{
			double imageAspectRatio = 1.0;
			double controlAspectRatio = 1.0;

			m_image1 = m_unmarkedImage;
			if ((m_image1.Width>0) && (m_image1.Height>0))
			{
				imageAspectRatio = (double)m_image1.Width / (double)m_image1.Height;
				controlAspectRatio = (double)ultraPictureBox1.DisplayRectangle.Width /
					(double)ultraPictureBox1.DisplayRectangle.Height;
			}
			
			Rectangle clientRect = ultraPictureBox1.DisplayRectangle;
			int x = 0;
			int y = 0;
			int width = 0;
			int height = 0;			

			if (imageAspectRatio > controlAspectRatio)
			{
				width = clientRect.Width;
				height = (int)((double)width * (double)m_image1.Height / m_image1.Width);
				x = clientRect.X;
				y = clientRect.Y + (int)((double)clientRect.Height/2.0 - height/2.0);
			}
			else
			{
				height = clientRect.Height;
				width = (int)(height * imageAspectRatio);
				y = clientRect.Y;
				x = clientRect.X + (int)((double)clientRect.Width/2.0 - width/2.0);
			}
			return (new Rectangle(x, y, width, height));
		}

		public ZoomPreviewFactor ZoomPreviewFactor
		{
			set 
			{
				if (m_zoomFactor != value)
				{
					// The values are copied into the existing object so the caller's instance is
					// never kept; Percent is only copied in Percent mode.
					m_zoomFactor.PreviewType = value.PreviewType;
					if (value.PreviewType == EZoomPreviewType.Percent)
					{
						m_zoomFactor.Percent = value.Percent;
					}
					// only need to size the picture again for zoom factor,
					// shouldn't need to do this for maintain aspect ratio changes
					SizePictureControl ();
				}
			}
		}

		/// <summary>
		/// Handles the actual resizing of the image editor control.
		/// This will maintain the image aspect ratio and not provide
		/// auto-scrollbars if the flag is turned on.
		/// </summary>
		private void SizePictureControl ()
		{
			// return if we are already sizing
			// Don't disable sizing because resize events are currently
			// getting dropped.
			if (m_insideSizing)
					return;
			m_insideSizing = true;
			// The exception is held so the flag is cleared before rethrowing; otherwise one
			// failure would block all later sizing.
			Exception savedException = null;

			//Attempt to provide graceful exception handling/recovery, I think the problem
			//in the past had to do with the wierd behaviour of PictureBoxes.  In the worst case
			//set the picture back to it's parent size and then reprocess the resizing
			try
			{
				// Size used when no image is loaded and the box is not docked to fill.
				int height = 10;
				int width = 10;
				
				// Reading this.Image builds and caches the copy as a side effect.
				if (this.Image != null)
				{
					//Verify that we only want to size it naturally
					if (m_maintainAspectRatio == false)
					{
						// set this back to the original size
						ultraPictureBox1.Dock = DockStyle.Fill;
					}
					else
					{
						switch (m_zoomFactor.PreviewType)
						{
							case (EZoomPreviewType.None):
								if (ultraPictureBox1.Dock != DockStyle.Fill)
								{
									// set this back to the original size
									ultraPictureBox1.Dock = DockStyle.Fill;
									// need to refresh when changing back the dock style
									this.Refresh();
								}
								break;

							case (EZoomPreviewType.WholeDocument):
								if (ultraPictureBox1.Dock != DockStyle.None)
								{
									// Set docking style to allow for scrolling
									ultraPictureBox1.Dock = DockStyle.None;
								}
								// The box is at least the control's size and grows to the image's
								// full pixel size, so the control scrolls.
								if (this.Image.Width > this.Width)
								{
									width = this.Image.Width;
								}
								else
								{
									width = this.Width;
								}
								if (this.Image.Height > this.Height)
								{
									height = this.Image.Height;
								}
								else
								{
									height = this.Height;
								}
								break;

							case (EZoomPreviewType.DocumentWidth):
								if (ultraPictureBox1.Dock != DockStyle.None)
								{
									// Set docking style to allow for scrolling
									ultraPictureBox1.Dock = DockStyle.None;
								}
								width = this.Width;
								height = this.Image.Height * width / this.Image.Width;
								// A vertical scroll bar will appear, so the width is reduced by
								// its size. In a 600x400 control, a 1200x1600 image gives 600x800,
								// then 583x777 with a 17-pixel bar.
								if (height > this.Height)
								{
									width -= SystemInformation.VerticalScrollBarWidth;
									height = this.Image.Height * width / this.Image.Width;
								}
								break;

							case (EZoomPreviewType.DocumentHeight):
								if (ultraPictureBox1.Dock != DockStyle.None)
								{
									// Set docking style to allow for scrolling
									ultraPictureBox1.Dock = DockStyle.None;
								}
								height = this.Height - SystemInformation.HorizontalScrollBarHeight/2;
								width = this.Image.Width * height / this.Image.Height;
								if (width > this.Width)
								{
									width -= SystemInformation.VerticalScrollBarWidth;
									height = this.Image.Height * width / this.Image.Width;
								}
								break;

							case (EZoomPreviewType.Percent):
								if (ultraPictureBox1.Dock != DockStyle.None)
								{
									// Set docking style to allow for scrolling
									ultraPictureBox1.Dock = DockStyle.None;
								}
								// For 150%, an 800x600 image gives a 1200x900 box.
								height = (this.Image.Height * m_zoomFactor.Percent) / 100;
								width = (this.Image.Width * m_zoomFactor.Percent) / 100;
								break;

							default:
								break;
						}
					}

				}
				

				//The aspect ratio for the image will never be altered, resize it to fit withing the bounding box
				//if altering it's size is warranted
				if (ultraPictureBox1.Dock != System.Windows.Forms.DockStyle.Fill)
				{						
					int xOffset = 0;
					int yOffset = 0;

					if (height < this.Height)
					{
						// yoffset stuff added to handle centering the image in picturebox control
						yOffset = (this.Height - height) / 2;
						if ((width > this.Width) && (yOffset < SystemInformation.HorizontalScrollBarHeight))
							yOffset = (SystemInformation.HorizontalScrollBarHeight - yOffset)/2;
					}
					if (width < this.Width)
					{
						// added to center image in desired spot, crop aspect ratio modified by doing this
						xOffset = (this.Width - width) / 2;
						if ((height > this.Height) && (xOffset < SystemInformation.VerticalScrollBarWidth))
							xOffset = (SystemInformation.HorizontalScrollBarHeight - xOffset)/2;
					}

					ultraPictureBox1.Size = new Size (width, height);
					// Assign xOffset and y-Offset for image control inside picture control
					ultraPictureBox1.Location = new Point (xOffset, yOffset);
				}
			}
			catch (Exception ex)
			{
				savedException = ex;
				Console.WriteLine ("Error in resizing ImageEditControl rethrowing exception : " + savedException.Message);			
			}

			// clear insideSizing flag
			m_insideSizing = false;

			// Rethrow the preserved exception
			if (savedException != null)
				throw savedException;
		}

		private void ultraPictureBox1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//Don't start crop until the left button is clicked
			if ((e.Button == MouseButtons.Left) && (m_croppingImage == true))
			{			
				Point A = ultraPictureBox1.PointToClient(Cursor.Position);						
				// A crop only starts when the press falls on the displayed image; a press outside
				// it ends crop mode.
				if (((A.X >= m_imageViewRect.X) && (A.X <= m_imageViewRect.Width+m_imageViewRect.X)) &&
					((A.Y >= m_imageViewRect.Y) && (A.Y <= m_imageViewRect.Height+m_imageViewRect.Y)))
				{
					//Store off the old cliprect
					m_oldClipRect = Cursor.Clip;
					
					// Clip the cursor so it won't go outside the mouse
					Cursor.Clip = ultraPictureBox1.RectangleToScreen(m_imageViewRect);
					m_selectionRect = new Rectangle(0, 0, 0, 0);
					// Screen coordinates, because DrawReversibleFrame draws in screen coordinates.
					m_tmpSelectRect.X = Cursor.Position.X;
					m_tmpSelectRect.Y = Cursor.Position.Y;
				}
				else
				{
					//End the cropping, it's invalid
					this.EndCrop();
				}
			
			}
		}

		private void ultraPictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ((e.Button == MouseButtons.Left) && (m_croppingImage == true))
			{
				//Clear the old rectangle
				if ((Math.Abs(m_tmpSelectRect.Height) > 0) && (Math.Abs(m_tmpSelectRect.Width) > 0))
				{
					// Reversible frames are XOR-drawn, so drawing the previous frame again erases
					// it before the new one is drawn.
					ControlPaint.DrawReversibleFrame(m_tmpSelectRect, Color.Transparent, FrameStyle.Dashed);
				}

				//Draw a new rectangle with the new bounds
				m_tmpSelectRect.Width = Cursor.Position.X - m_tmpSelectRect.X;
				m_tmpSelectRect.Height = Cursor.Position.Y - m_tmpSelectRect.Y;
				ControlPaint.DrawReversibleFrame(m_tmpSelectRect, Color.Transparent, FrameStyle.Dashed);
			}
		}

		private void ultraPictureBox1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			//Restore mouse, unclip and crop image
			if ((e.Button == MouseButtons.Left) && (m_croppingImage == true))
			{
				//Clear the old rectangle
				if ((Math.Abs(m_tmpSelectRect.Height) > 0) && (Math.Abs(m_tmpSelectRect.Width) > 0))
				{
					// Erases the last frame; otherwise it stays on screen after the crop.
					ControlPaint.DrawReversibleFrame(m_tmpSelectRect, Color.Transparent, FrameStyle.Dashed);
				}

				//Store off the cropping rectangle so we can use it
				m_selectionRect = new Rectangle (m_tmpSelectRect.X, m_tmpSelectRect.Y, m_tmpSelectRect.Width, m_tmpSelectRect.Height);
				// Reset so the next drag does not try to erase a frame that is already gone.
				m_tmpSelectRect = new Rectangle (0, 0, 0, 0);

				//Restore cliprect
				Cursor.Clip = m_oldClipRect;

				//Go ahead and crop it
				CropImageRect();
				m_croppingImage = false;
				this.Cursor = m_oldCursor;
			}
			//Just abort if nothing was selected
			if (m_croppingImage)
				EndCrop();
		}

		private void ImageEditor_Load(object sender, System.EventArgs e)
		{
			ultraPictureBox1.MaintainAspectRatio = m_maintainAspectRatio;			
			ultraPictureBox1.ScaleImage = ScaleImage.OnlyWhenNeeded;			
		}

		/// <summary>
		/// Sets the ImageEditor to the exact image specified without 
		/// creating an image copy or any other local modifications.
		/// NOTE: This will also clear the undo stack
		/// </summary>
		/// <param name="newImage">Image to set the control to</param>
		public void SetOriginalImage (Image newImage, bool maintainAspectRatio)
		{
			SetOriginalImage(newImage, maintainAspectRatio, null);
		}

        /// <summary>
        /// Clears undo history. Without aspect ratio (stamp holders) the caller's image itself
        /// becomes the original and a clone is shown; otherwise a copy is kept. newImage must not
        /// be null on the stamp path.
        /// </summary>
        public void SetOriginalImage(Image newImage, bool maintainAspectRatio, string waterMark)
        {
            m_imageStack.Clear();
            m_unmarkedImage = null;
            m_maintainAspectRatio = maintainAspectRatio;
            ultraPictureBox1.MaintainAspectRatio = maintainAspectRatio;
            // Hidden while the image and size change, so intermediate states are not shown.
            ultraPictureBox1.Visible = false;

            if (!maintainAspectRatio)
            {
                //Since image can't be directly edited for stamp-holders we don't 
                //need to create an image copy for the editor.
                if (m_originalImage != null && m_originalImage != newImage)
                {
                    m_originalImage.Dispose();
                }
                m_originalImage = newImage;
                AssignImageToPictureControl((Image)m_originalImage.Clone());
                this.WaterMark = waterMark;
            }
            else
            {
                // segregate the image holders by copying images rather than assigning them to avoid cross-referencing issues			
                Image oImageCopy = this.CreateNewImage(newImage);
                if (m_unmarkedImage != null)
                {
                    m_unmarkedImage.Dispose();
                }
                if (m_originalImage != null && m_originalImage != newImage)
                {
                    m_originalImage.Dispose();
                }
                m_originalImage = oImageCopy;


                //Assign the image to the picture box control
                AssignImageToPictureControl(oImageCopy);
                // The setter reassigns the image only when the mark text actually changes.
                this.WaterMark = waterMark;
            }

            //Must resize the picture control for the maintain aspect ratio setting
            SizePictureControl();
            ultraPictureBox1.Visible = true;
        }

		/// <summary>
		/// Undo the previous modification to the image on the control
		/// </summary>
		public void UndoChange()
		{
			//Pop the last modification off the stack
			Image i = m_imageStack.Pop();
			if (i == null)
			{
				if (m_originalImage != null)
				{
					i = (Image)m_originalImage.Clone();
				}
			}
			// AddImageToStack forces MaintainAspectRatio on while edits are stacked; the caller's
			// setting comes back once the stack is empty.
			if (m_imageStack.Count == 0)
			{
				ultraPictureBox1.MaintainAspectRatio = m_maintainAspectRatio;			
			}
			AssignImageToPictureControl(i);
		}

		/// <summary>
		/// Handles the stack count overflow for the actual calls to the internal undo call
		/// </summary>
		/// <param name="imageToAdd">Image to add to the stack</param>
		private void AddImageToStack(Image imageToAdd)
		{
			//Verify that the stack size hasn't been filled
			if (m_imageStack.Count >= UNDO_STACK_SIZE)
			{
				//Dump the oldest image on the stack
				Image [] imageHolder = new Image [UNDO_STACK_SIZE - 1];
				
				//Pop all the images of the stack
				for (int i=0; i<imageHolder.Length; i++)
				{
					imageHolder[i] = m_imageStack.Pop();
				}
				//Clear the image stack
				m_imageStack.Clear();

				//Restore the images excluding the oldest
				for (int i=imageHolder.Length-1; i>=0; i--)
				{
					m_imageStack.Push(imageHolder[i]);
				}
			}
			// Once the stack is full it is rebuilt without its oldest entry: the 7 newest are
			// popped, the stack is cleared, and they are pushed back in reverse, so the order is
			// unchanged and the count returns to 8 after this push.
			m_imageStack.Push(imageToAdd);
			ultraPictureBox1.MaintainAspectRatio = true;			
		}

		/// <summary>
		/// Undo all modifications to the image and restore to the original
		/// </summary>
		public void UndoAll()
		{
			m_imageStack.Clear();
			ultraPictureBox1.MaintainAspectRatio = m_maintainAspectRatio;			
			// Shows the stored original instance itself, whereas UndoChange shows a clone of it.
			AssignImageToPictureControl(m_originalImage);
		}

		private void ImageEditor_Resize(object sender, System.EventArgs e)
		{
			SizePictureControl();
		}

		private void ultraPictureBox1_DoubleClick(object sender, System.EventArgs e)
		{
			OnDoubleClick(e);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				DCSettingsManager.DCSettingsChangedEvent -= new DCSettingsManager.DCSettingChanged (DCSettingsManager_DCSettingsChangedEvent);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer Code

		private void InitializeComponent()
		{
			this.ultraPictureBox1 = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.SuspendLayout();
			// 
			// ultraPictureBox1
			// 
			this.ultraPictureBox1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.ultraPictureBox1.BorderShadowColor = System.Drawing.Color.Empty;
			this.ultraPictureBox1.Location = new System.Drawing.Point(3, 3);
			this.ultraPictureBox1.Name = "ultraPictureBox1";
			this.ultraPictureBox1.Size = new System.Drawing.Size(132, 130);
			this.ultraPictureBox1.TabIndex = 0;
			this.ultraPictureBox1.DoubleClick += new System.EventHandler(this.ultraPictureBox1_DoubleClick);
			this.ultraPictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ultraPictureBox1_MouseUp);
			this.ultraPictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ultraPictureBox1_MouseDown);
			this.ultraPictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ultraPictureBox1_MouseMove);
			// 
			// ImageEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.Add(this.ultraPictureBox1);
			this.Name = "ImageEditor";
			this.Load += new System.EventHandler(this.ImageEditor_Load);
			this.Resize += new System.EventHandler(this.ImageEditor_Resize);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
