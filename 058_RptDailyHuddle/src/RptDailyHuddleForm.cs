using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace RptDailyHuddle
{
    public class RptDailyHuddleForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        public RptDailyHuddleForm()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// RptDailyHuddleForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 264);
			this.Name = "RptDailyHuddleForm";
			this.Text = "RptDailyHuddleForm";
			this.Load += new System.EventHandler(this.RptDailyHuddleForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The form only serves as a launcher: it opens the huddle dialog on load and then closes
		/// itself, so it never stays on screen.
		/// </summary>
		private void RptDailyHuddleForm_Load(object sender, System.EventArgs e)
		{
            DailyHuddleDlg.Launch(true);
            Close();
		}
	}
}
