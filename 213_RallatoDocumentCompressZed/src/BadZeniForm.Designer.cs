namespace Rallato.Document.CompressZed
{
    partial class BadZeniForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BadZeniForm));
            this.label1 = new System.Windows.Forms.Label();
            this._badFilesZeniListBox = new System.Windows.Forms.ListBox();
            this._abortStartButton = new System.Windows.Forms.Button();
            this._closeButton = new System.Windows.Forms.Button();
            this._exportButton = new System.Windows.Forms.Button();
            this._findThemWorker = new System.ComponentModel.BackgroundWorker();
            this._progressBar = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(364, 31);
            this.label1.TabIndex = 0;
            this.label1.Text = "This tool will check to see if there are any bad ZENI files.   Running it may take a substantial amount of time.  ";
            // 
            // _badFilesZeniListBox
            // 
            this._badFilesZeniListBox.FormattingEnabled = true;
            this._badFilesZeniListBox.HorizontalScrollbar = true;
            this._badFilesZeniListBox.Location = new System.Drawing.Point(3, 39);
            this._badFilesZeniListBox.Name = "_badFilesZeniListBox";
            this._badFilesZeniListBox.Size = new System.Drawing.Size(361, 212);
            this._badFilesZeniListBox.TabIndex = 1;
            // 
            // _abortStartButton
            // 
            this._abortStartButton.Location = new System.Drawing.Point(3, 257);
            this._abortStartButton.Name = "_abortStartButton";
            this._abortStartButton.Size = new System.Drawing.Size(51, 23);
            this._abortStartButton.TabIndex = 2;
            this._abortStartButton.Text = "Start";
            this._abortStartButton.UseVisualStyleBackColor = true;
            this._abortStartButton.Click += new System.EventHandler(this.AbortStartButton_Click);
            // 
            // _closeButton
            // 
            this._closeButton.Location = new System.Drawing.Point(313, 257);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(51, 23);
            this._closeButton.TabIndex = 3;
            this._closeButton.Text = "Close";
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // _exportButton
            // 
            this._exportButton.Enabled = false;
            this._exportButton.Location = new System.Drawing.Point(60, 257);
            this._exportButton.Name = "_exportButton";
            this._exportButton.Size = new System.Drawing.Size(51, 23);
            this._exportButton.TabIndex = 4;
            this._exportButton.Text = "Export";
            this._exportButton.UseVisualStyleBackColor = true;
            this._exportButton.Visible = false;
            this._exportButton.Click += new System.EventHandler(this.ExportButton_Click);
            // 
            // _findThemWorker
            // 
            this._findThemWorker.WorkerSupportsCancellation = true;
            this._findThemWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.FindThemWorker_DoWork);
            this._findThemWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.FindThemWorker_RunWorkerCompleted);
            // 
            // _progressBar
            // 
            this._progressBar.Enabled = false;
            this._progressBar.Location = new System.Drawing.Point(60, 257);
            this._progressBar.MarqueeAnimationSpeed = 200;
            this._progressBar.Maximum = 1000;
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(304, 23);
            this._progressBar.TabIndex = 5;
            this._progressBar.Value = 50;
            this._progressBar.Visible = false;
            // 
            // BadZeniForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(367, 285);
            this.ControlBox = false;
            this.Controls.Add(this._exportButton);
            this.Controls.Add(this._closeButton);
            this.Controls.Add(this._abortStartButton);
            this.Controls.Add(this._badFilesZeniListBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BadZeniForm";
            this.Text = "Find Bad ZENI";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox _badFilesZeniListBox;
        private System.Windows.Forms.Button _abortStartButton;
        private System.Windows.Forms.Button _closeButton;
        private System.Windows.Forms.Button _exportButton;
        private System.ComponentModel.BackgroundWorker _findThemWorker;
        private System.Windows.Forms.ProgressBar _progressBar;
    }
}
