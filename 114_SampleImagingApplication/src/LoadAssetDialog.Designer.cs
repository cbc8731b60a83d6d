namespace Sample_Imaging_Application
{
    partial class LoadAssetDialog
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

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LoadAssetDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 27.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadAssetDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "LoadAssetDialog";
            this.ResizeEnd += new System.EventHandler(this.LoadAssetDialog_ResizeEnd);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.LoadAssetDialog_Paint);
            this.Resize += new System.EventHandler(this.LoadAssetDialog_Resize);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
