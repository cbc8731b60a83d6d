namespace Rallato.Controls.Core.Misc
{
	partial class RallatoErrorProvider
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RallatoErrorProvider));
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// RallatoErrorProvider
			// 
			this.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
		#endregion
	}
}
