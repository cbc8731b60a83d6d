namespace Rallato.Document.CompressZed
{
	partial class CompressionForm
	{
		private System.ComponentModel.IContainer components = null;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompressionForm));
			this._progressBar = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this._progressLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _progressBar
			// 
			this._progressBar.Location = new System.Drawing.Point(15, 127);
			this._progressBar.MarqueeAnimationSpeed = 200;
			this._progressBar.Maximum = 1000;
			this._progressBar.Name = "_progressBar";
			this._progressBar.Size = new System.Drawing.Size(256, 23);
			this._progressBar.TabIndex = 1;
			this._progressBar.Value = 50;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(266, 65);
			this.label1.TabIndex = 2;
			this.label1.Text = "Running the Document Center File Obfuscation\u00A0utility\r\nis a time consuming process. \r\n\r\nDo not close this window as this will interfere the \r\nprocess. \r\n";
			// 
			// _progressLabel
			// 
			this._progressLabel.AutoSize = true;
			this._progressLabel.Location = new System.Drawing.Point(12, 111);
			this._progressLabel.Name = "_progressLabel";
			this._progressLabel.Size = new System.Drawing.Size(110, 13);
			this._progressLabel.TabIndex = 3;
			this._progressLabel.Text = "Getting Record Count";
			// 
			// CompressionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(291, 166);
			this.ControlBox = false;
			this.Controls.Add(this._progressLabel);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "CompressionForm";
			this.Text = "Document Center Obfuscation\u00A0Utility";
			this.Load += new System.EventHandler(this.CompressionForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		private System.Windows.Forms.ProgressBar _progressBar;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label _progressLabel;
	}
}
