namespace Rallato.Document.SelectAttachment
{
    partial class PreviewSingleDocument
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
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.OKBtn = new System.Windows.Forms.Button();
            this.documentViewControl1 = new Rallato.Document.Viewer.DocumentViewControl();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.documentViewControl1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.textBox1);
            this.splitContainer2.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.splitContainer2.Size = new System.Drawing.Size(735, 683);
            this.splitContainer2.SplitterDistance = 597;
            this.splitContainer2.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(735, 82);
            this.textBox1.TabIndex = 0;
            // 
            // OKBtn
            // 
            this.OKBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OKBtn.Location = new System.Drawing.Point(657, 660);
            this.OKBtn.Margin = new System.Windows.Forms.Padding(2);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.Size = new System.Drawing.Size(56, 22);
            this.OKBtn.TabIndex = 7;
            this.OKBtn.Text = "&Close";
            this.OKBtn.UseVisualStyleBackColor = true;
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // documentViewControl1
            // 
            this.documentViewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentViewControl1.Document = null;
            this.documentViewControl1.EditModeEnabled = false;
            this.documentViewControl1.Location = new System.Drawing.Point(0, 0);
            this.documentViewControl1.Margin = new System.Windows.Forms.Padding(2);
            this.documentViewControl1.Name = "documentViewControl1";
            this.documentViewControl1.ShowPagesBar = false;
            this.documentViewControl1.Size = new System.Drawing.Size(735, 597);
            this.documentViewControl1.TabIndex = 1;
            this.documentViewControl1.ZoomPercent = 100;
            this.documentViewControl1.ZoomState = default(Rallato.Common.ReportViewControl.EZoomOptions);
            // 
            // PreviewSingleDocument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(735, 683);
            this.Controls.Add(this.splitContainer2);
            this.Controls.Add(this.OKBtn);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreviewSingleDocument";
            this.ShowIcon = false;
            this.Text = "Preview Document";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PreviewSingleDocument_FormClosed);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button OKBtn;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TextBox textBox1;
        private Rallato.Document.Viewer.DocumentViewControl documentViewControl1;
    }
}
