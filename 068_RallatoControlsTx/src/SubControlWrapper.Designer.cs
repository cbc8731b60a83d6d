namespace Rallato.Controls.Tx
{
    partial class SubControlWrapper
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SubControlTypeLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // SubControlTypeLabel
            // 
            this.SubControlTypeLabel.BackColor = System.Drawing.SystemColors.Control;
            this.SubControlTypeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SubControlTypeLabel.Location = new System.Drawing.Point(0, 0);
            this.SubControlTypeLabel.Name = "SubControlTypeLabel";
            this.SubControlTypeLabel.Size = new System.Drawing.Size(150, 150);
            this.SubControlTypeLabel.TabIndex = 0;
            this.SubControlTypeLabel.Text = "Please Wait";
            this.SubControlTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SubControlWrapper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SubControlTypeLabel);
            this.Name = "SubControlWrapper";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label SubControlTypeLabel;
    }
}
