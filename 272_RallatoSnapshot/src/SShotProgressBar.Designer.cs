#region

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Rallato.Snapshot
{
    partial class SShotProgressBar
    {
        private IContainer components;
        private ProgressBar progressBar;
        private Label statusLabel;

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///     Builds the form's controls and layout.
        /// </summary>
        private void InitializeComponent()
        {
            progressBar = new ProgressBar();
            statusLabel = new Label();
            SuspendLayout();

            // progressBar
            progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            progressBar.Location = new Point(12, 46);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(451, 23);
            progressBar.Style = ProgressBarStyle.Continuous;
            progressBar.TabIndex = 0;
            progressBar.Tag = "";

            // statusLabel
            statusLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            statusLabel.AutoSize = true;
            statusLabel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            statusLabel.Location = new Point(12, 27);
            statusLabel.Name = "statusLabel";
            statusLabel.Size = new Size(45, 16);
            statusLabel.TabIndex = 2;
            statusLabel.Text = "label1";

            // SShotProgressBar
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(475, 81);
            ControlBox = false;
            Controls.Add(statusLabel);
            Controls.Add(progressBar);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SShotProgressBar";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Snapshot...";
            FormClosing += SShotProgressBar_FormClosing;
            Shown += SShotProgressBar_Shown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
