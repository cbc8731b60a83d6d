/*
 * Offers to set up automatic file acquisition. Launch shows a small Yes/No dialog unless a stored
 * setting suppresses it, and on Yes opens the device setup form for the acquisition manager's file
 * watch device. It saves the suppression flag when the box is ticked, and errors are only written
 * to the console.
 */
using Rallato.Document.CommonUtils.CaptureDevices;
using Rallato.Document.CommonUtils.HelperForms.SetupForms;
using Rallato.Document.CommonUtils.Import;
using Rallato.POAssist.Documents;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DocumentCenter
{
    public class SetupFileWatchAcquireForm : Form
    {
        /// <summary>
        /// Once this is written true under DocCenter, Launch skips the dialog on every later call.
        /// </summary>
        private const String NO_SHOW_KEY = "DoNotShowFWSetupDialog";

        private System.ComponentModel.IContainer components = null;
        private CheckBox _doNotShowAgainCheckBox;
        private Label label1;
        private Label label2;
        private PictureBox pictureBox1;
        private Button _yesButton;
        private Button _noButton;

        public SetupFileWatchAcquireForm()
        {

            InitializeComponent();
        }

        private void SetupFileWatchAcquireForm_Load(object sender, EventArgs e)
        {
            pictureBox1.Image = SystemIcons.Question.ToBitmap();
        }


        public static void Launch(DCAcqusitionManager acquisitionManager)
        {
            try
            {
                if (Rallato.Shared.Nondb.RegFuncs.GetAppSettingsBool("DocCenter", NO_SHOW_KEY, false) != true)
                {
                    var form = new SetupFileWatchAcquireForm();
                    // Only the Yes button gives DialogResult.Yes, and Enter triggers it through
                    // AcceptButton; No and Escape give Cancel.
                    if (form.ShowDialog() == DialogResult.Yes)
                    {

                        DeviceDefaultSetupForm.Launch(acquisitionManager.FileWatchCaptureDevice, acquisitionManager, null);
                    }

                    // Read after the dialog closes, so the choice is saved whichever button was
                    // pressed.
                    if (form._doNotShowAgainCheckBox.Checked == true)
                    {
                        Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("DocCenter", NO_SHOW_KEY, true);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("There was an error launching the SetupFileWatchAcquireForm : " +
                                  e.Message);
            }
        }

        /// <summary>
        /// Set here because the Yes button, unlike No, has no DialogResult of its own.
        /// </summary>
        private void _yesButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Yes;
            Close();
        }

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
            this._doNotShowAgainCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this._yesButton = new System.Windows.Forms.Button();
            this._noButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _doNotShowAgainCheckBox
            // 
            this._doNotShowAgainCheckBox.AutoSize = true;
            this._doNotShowAgainCheckBox.Location = new System.Drawing.Point(12, 72);
            this._doNotShowAgainCheckBox.Name = "_doNotShowAgainCheckBox";
            this._doNotShowAgainCheckBox.Size = new System.Drawing.Size(137, 17);
            this._doNotShowAgainCheckBox.TabIndex = 0;
            this._doNotShowAgainCheckBox.Text = "Do not show this again.";
            this._doNotShowAgainCheckBox.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(50, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(288, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "The Automatic File Acquistion method has not been set up. ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(50, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(145, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = " Do you want to do this now?";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // _yesButton
            // 
            this._yesButton.Location = new System.Drawing.Point(192, 67);
            this._yesButton.Name = "_yesButton";
            this._yesButton.Size = new System.Drawing.Size(68, 24);
            this._yesButton.TabIndex = 4;
            this._yesButton.Text = "Yes";
            this._yesButton.UseVisualStyleBackColor = true;
            this._yesButton.Click += new System.EventHandler(this._yesButton_Click);
            // 
            // _noButton
            // 
            this._noButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._noButton.Location = new System.Drawing.Point(276, 67);
            this._noButton.Margin = new System.Windows.Forms.Padding(3, 3, 8, 8);
            this._noButton.Name = "_noButton";
            this._noButton.Size = new System.Drawing.Size(68, 24);
            this._noButton.TabIndex = 5;
            this._noButton.Text = "No";
            this._noButton.UseVisualStyleBackColor = true;
            // 
            // SetupFileWatchAcquireForm
            // 
            this.AcceptButton = this._yesButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this._noButton;
            this.ClientSize = new System.Drawing.Size(353, 102);
            this.ControlBox = false;
            this.Controls.Add(this._noButton);
            this.Controls.Add(this._yesButton);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._doNotShowAgainCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SetupFileWatchAcquireForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pelnero Document Center";
            this.Load += new System.EventHandler(this.SetupFileWatchAcquireForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
