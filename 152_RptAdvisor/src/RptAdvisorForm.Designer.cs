namespace RptAdvisor
{
	partial class RptAdvisorForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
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
			// RptAdvisorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 264);
			this.Name = "RptAdvisorForm";
			// Out of the taskbar from the start, so that RunAdvisorReport's ShowInTaskbar = false changes nothing:
			// Mono recreates the window for it and raises Load again, which would open a second KPI dialog.
			this.ShowInTaskbar = false;
			this.Text = "AdvisorForm";
			this.Load += new System.EventHandler(this.AdvisorForm_Load);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
