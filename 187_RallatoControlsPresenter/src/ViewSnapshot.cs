/*
 * Shows one snapshot's picture in a window whose client area starts at the picture's size and
 * whose title carries the snapshot's name. The picture box is docked to fill the form, and once
 * the window is larger than 100 pixels each way, resizing redraws the image scaled to the new
 * client area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;

namespace Rallato.Controls.Presenter
{
    public class ViewSnapshot : Form
    {
        private UltraPictureBox SnapshotView;
        private Snapshot snapshot;
        private System.ComponentModel.Container components = null;

        public ViewSnapshot(Snapshot snapshot)
        {
            InitializeComponent();

            this.snapshot = snapshot;
            SnapshotView.Image = snapshot.Picture;
            // Sizing the client area to the picture lets the image first appear at its own scale,
            // before any resize.
            this.ClientSize = snapshot.Picture.Size;
            Text = "Pelnero Presenter - " + this.snapshot.Name;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnResize(EventArgs e)
        {
            // Base resize handling runs only when both client dimensions exceed 100 pixels.
            if (this.ClientSize.Height > 100)
            {
                if (this.ClientSize.Width > 100)
                {
                    if (snapshot != null)
                    {
                        // new Bitmap(image, ClientSize) stretches the image to exactly the client
                        // width and height, so the aspect ratio follows the window: a 400x300
                        // picture in a 600x200 window becomes 600x200.
                        using (var image = snapshot.Bitmap)
                        SnapshotView.Image = new Bitmap(image, this.ClientSize);
                    }
                    base.OnResize(e);
                }
            }
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewSnapshot));
            this.SnapshotView = new Infragistics.Win.UltraWinEditors.UltraPictureBox(); this.SuspendLayout();
            // 
            // SnapshotView
            // 
            this.SnapshotView.AutoSize = true;
            this.SnapshotView.BorderShadowColor = System.Drawing.Color.Empty;
            this.SnapshotView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SnapshotView.Location = new System.Drawing.Point(0, 0);
            this.SnapshotView.Name = "SnapshotView";
            this.SnapshotView.ScaleImage = Infragistics.Win.ScaleImage.OnlyWhenNeeded;
            this.SnapshotView.Size = new System.Drawing.Size(292, 252);
            this.SnapshotView.TabIndex = 0;
            // 
            // ViewSnapshot
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(292, 252);
            this.Controls.Add(this.SnapshotView);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ViewSnapshot";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
