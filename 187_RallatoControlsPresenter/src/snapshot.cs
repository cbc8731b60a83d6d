using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// This class represents a Snapshot object, which is a PictureBox that represents a
	/// snapshot of the timeline view or detailed view of a case. It is put into the
	/// Snapshot tab of the todo's and snapshots folder in order to keep a record of the
	/// case snapshot taken during presentation.
	/// </summary>
	public class Snapshot : UltraPictureBox, ISelectableItem
	{
		private string fileName ;
		private string fullPath ;
		/// <summary>
		/// Full-size image, read from the file on first use. After that, Picture, Export and
		/// CopyToClipboard serve it from memory; the setter replaces it.
		/// </summary>
		private Image picture ;
		private Image thumbnail ;
		private bool selected ;

		/// <summary>
		/// The name of the file for this snapshot.
		/// </summary>
		/// <value>This value is read-only and can be accessed any time.</value>
		public string Name
		{
			// This hides Control.Name, so code that goes through a Control reference reads the
			// control name, not the file name.
			get
			{
				return fileName ;
			}
		}

		/// <summary>
		/// The full path where this snapshot is located.
		/// </summary>
		/// <value>This value is read-only and can be accessed any time.</value>
		/// <seealso cref="Image"/>
		public string Path
		{
			get
			{
				return fullPath ;
			}
		}

		/// <summary>
		/// Pulls the thumbnail image out of the file
		/// </summary>
		public Image Thumbnail
		{
			get
			{
				if ( thumbnail == null )
				{
					Bitmap b = new Bitmap( Path ) ;
					// Width is fixed at 100 px and height keeps the aspect ratio, truncated. For
					// example, a 640x480 file gives 100x75.
					thumbnail = new Bitmap( b, 100, (int) ( 100.0 * b.Height / b.Width ) ) ;
					b.Dispose() ;
				}
				return thumbnail ;
			}
		}

		/// <summary>
		/// Pulls the picture out of the file
		/// </summary>
		/// <seealso cref="Image"/>
		public Image Picture
		{
			get
			{
				if ( picture == null )
				{
					Bitmap b = new Bitmap( fullPath ) ;
					// Copied into a new Bitmap so the cached image is separate from the one loaded
					// from the file.
					picture = new Bitmap( b ) ;
					b.Dispose() ;
				}
				return picture ;
			}
			set
			{
				picture = value ;
			}
		}

		/// <summary>
		/// Gets a copy of the picture out of the file.
		/// </summary>
		/// <remarks>
		/// The <see cref="Snapshot"/> class stores a <see cref="Rallato.Controls.Presenter.Snapshot.Bitmap"/>,
		/// which is a specialized form of <see cref="Image">Image</see> and the class from which bitmaps are created.
		/// This property makes direct access to the bitmap available.
		/// </remarks>
		/// <seealso cref="Rallato.Controls.Presenter.Snapshot.Picture"/>
		/// <seealso cref="System.Drawing.Bitmap"/>
		public Bitmap Bitmap
		{
			get
			{
				Bitmap retVal ;
				
				// Each call returns a new Bitmap that the caller owns: loaded from the file when
				// nothing is cached, otherwise a copy of picture. The cache is not changed.
				if ( picture == null )
					retVal = new Bitmap( fullPath ) ;
				else
					retVal = new Bitmap( picture ) ;
				return retVal ;
			}
			set
			{
				// Stores a copy, so the caller may dispose value afterwards.
				picture = new Bitmap( value ) ;
			}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="fullPath"></param>
		public Snapshot( string fileName, string fullPath )
		{
			// The lime border shows once SelectSnapshot switches the style to Etched; a new
			// snapshot has no border.
			Appearance.BorderColor = Color.Lime ;
			Appearance.BorderColor3DBase = Color.Lime ;
			BorderStyle = Infragistics.Win.UIElementBorderStyle.None ;
			this.AutoSize = true ;

			// These styles let the control take focus and raise Click and DoubleClick, which drive
			// selection and the viewer.
			SetStyle( System.Windows.Forms.ControlStyles.Selectable, true ) ;
			SetStyle( System.Windows.Forms.ControlStyles.StandardClick, true ) ;
			SetStyle( System.Windows.Forms.ControlStyles.StandardDoubleClick, true ) ;
			Enabled = true ;

			this.fileName = fileName ;
			this.fullPath = fullPath ;
			// The file is read at once, so fullPath must name a readable image. The 100-px preview
			// shown here is built apart from the Thumbnail cache.
			Bitmap b = new Bitmap( Path ) ;
			Image = new Bitmap( b, 100, (int) ( 100.0 * b.Height / b.Width ) ) ;
			b.Dispose() ;
		}

		/// <summary>
		/// Function to copy the snapshot to the clipboard for pasting into 
		/// other applications.
		/// </summary>
		public void CopyToClipboard()
		{
			// true keeps the data on the clipboard after the application exits.
			Clipboard.SetDataObject( Picture, true ) ;
		}

		/// <summary>
		/// Deletes the snapshot.
		/// </summary>
		public void Delete()
		{
			// Only the control is disposed; the file at fullPath is left in place.
			Dispose() ;
		}

		/// <summary>
		/// Displays the dialog allowing the user to view the snapshot in
		/// the default size.
		/// </summary>
		public void Display()
		{
			ViewSnapshot vs = new ViewSnapshot( this ) ;

			vs.ShowDialog() ;
			vs.Dispose() ;
		}

		/// <summary>
		/// Exports the snapshot to a file.
		/// </summary>
		/// <param name="exportFilePath">File path of where to save the snapshot.</param>
		/// <param name="imageFormat">The format of the snapshot save.</param>
		/// <returns>True if the operation succeeded.</returns>
		/// <seealso cref="System.Drawing.Imaging.ImageFormat"/>
		public bool Export( string exportFilePath, System.Drawing.Imaging.ImageFormat imageFormat )
		{
			try
			{
				// Errors reach the user as a message box and the caller only as false. The
				// specific catches must stay ahead of Exception, or the code would not compile.
				Picture.Save( exportFilePath, imageFormat ) ;
				return true ;
			}
			catch ( System.UnauthorizedAccessException )
			{
				MessageBox.Show( "Not authorized to create the file " + exportFilePath + ".", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand ) ;
				return false ;
			}
			catch ( System.IO.IOException e )
			{
				MessageBox.Show( e.Message, "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand ) ;
				return false ;
			}
			catch ( Exception e )
			{
				MessageBox.Show( e.Message, "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand ) ;
				return false ;
			}
		}

		/// <summary>
		/// Empty function.
		/// </summary>
		public void Print()
		{
			return ;
		}

		/// <summary>
		/// Calls Display when a double click event is detected.
		/// </summary>
		protected override void OnDoubleClick( EventArgs e )
		{
			ViewSnapshot vs = new ViewSnapshot( this ) ;

			Bitmap srcImage = new Bitmap( Path ) ;
			Image tmpImage = new Bitmap( srcImage ) ;
			srcImage.Dispose() ;
			tmpImage.Dispose() ;
			AutoSize = true ;
			// The viewer is modal, so base double-click handlers run only after it closes.
			vs.ShowDialog() ;
			base.OnDoubleClick( e ) ;
		}

		/// <summary>
		/// Selects the snapshot when a click event is detected.
		/// </summary>
		protected override void OnClick( EventArgs e )
		{
			// Select binds to the method declared below, which hides Control.Select and casts
			// Parent, so a snapshot must sit directly in a SnapshotsPane.
			if ( CanSelect )
				Select() ;
			base.OnClick( e ) ;
		}

		/// <summary>
		/// Selects the snapshot in the pane.
		/// </summary>
		public void Select()
		{
			( (SnapshotsPane) Parent ).SelectedSnapshot = this ;
		}

		/// <summary>
		/// Selects the snapshot.
		/// </summary>
		public void SelectSnapshot()
		{
			// Each call toggles both the flag and the border, so two calls restore the earlier
			// state.
			if ( selected )
			{
				selected = false ;
				BorderStyle = UIElementBorderStyle.None ;
			}
			else
			{
				selected = true ;
				BorderStyle = UIElementBorderStyle.Etched ;
			}
		}

		/// <summary>
		/// This object is never draggable.
		/// </summary>
		public bool IsDraggable
		{
			get
			{
				return false ;
			}
		}

		/// <summary>
		/// This object is always selectable.
		/// </summary>
		public bool IsSelectable
		{
			get
			{
				return true ;
			}
		}

		/// <summary>
		/// Returns whether the snapshot is currently selected.
		/// </summary>
		public bool IsSelected
		{
			get
			{
				return selected ;
			}
		}

		/// <summary>
		/// This object is never a tab stop.
		/// </summary>
		public bool IsTabStop
		{
			get
			{
				return false ;
			}
		}
	}
}
