using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.ComponentModel;
using Infragistics.Win;
using Rallato.Controls;

namespace Rallato.Document.CommonUtils.ImageForms
{
	/// <summary>
	/// Derives the RallatoGroupBox into a specialized container for an ImageEditor, contains stamp-holder visuals
	/// </summary>
	public class ModifiedImageGroupBox : RallatoGroupBox
	{
		private System.ComponentModel.IContainer components;

		public ModifiedImageGroupBox()
		{
			InitializeComponent();
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			// The base paints first, so the marks are drawn on top of its visuals.
			base.OnPaint(pe);
			pe.Graphics.DrawLine (SystemPens.ControlDarkDark, 20, 20, 20, (this.Height - 30));
			pe.Graphics.DrawLine (SystemPens.ControlDarkDark, this.Width - 20, 20, this.Width - 20, (this.Height - 30));
			// Inset 60 on each side and spanning y 20 to Height-40; for a 200x150 box, x runs 60
			// to 140 and y 20 to 110.
			pe.Graphics.DrawEllipse (SystemPens.ControlDarkDark, 60, 20, this.Width - 120, this.Height - 60);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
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
			components = new System.ComponentModel.Container();
		}
		
		#endregion
		
	}
}
