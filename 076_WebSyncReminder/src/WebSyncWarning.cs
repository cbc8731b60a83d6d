/*
 * Shows a confirmation dialog when a WebSync ran recently. The caller fills in the last run's
 * date, time and machine through the setters, shows the form modally, then reads DoWebSync. Load
 * builds the warning text from those fields, so the setters must run before ShowDialog. Both
 * buttons apply the opt-out checkbox before closing, and only Yes returns true.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace WebSyncReminder
{
    /// <summary>
    /// Summary description for WebSyncWarning.
    /// </summary>
    public class WebSyncWarning : Form
    {
        private PictureBox pictureBox1;
        private Label lblWarning;
        private Label label1;
        private CheckBox cbDoNotPrompt;
        private Button btnYes;
        private Button btnNo;

        private string m_wsDate = null;
        private string m_wsTime = null;
        private string m_machineName = null;
        /// <summary>
        /// Stays false when the form is closed by No or by the window's close box.
        /// </summary>
        private bool m_doWebSync = false;

        public void SetDate(string dt)
        {
            m_wsDate = dt;
        }

        public void SetTime(string tm)
        {
            m_wsTime = tm;
        }

        public void SetMachine(string mch)
        {
            m_machineName = mch;
        }

        public bool DoWebSync()
        {
            return m_doWebSync;
        }



        public WebSyncWarning()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }


        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebSyncWarning));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblWarning = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbDoNotPrompt = new System.Windows.Forms.CheckBox();
            this.btnYes = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(16, 24);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // lblWarning
            // 
            this.lblWarning.Location = new System.Drawing.Point(64, 24);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(256, 40);
            this.lblWarning.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(64, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(256, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "Do you want to perform another WebSync now?";
            // 
            // cbDoNotPrompt
            // 
            this.cbDoNotPrompt.Location = new System.Drawing.Point(64, 96);
            this.cbDoNotPrompt.Name = "cbDoNotPrompt";
            this.cbDoNotPrompt.Size = new System.Drawing.Size(264, 24);
            this.cbDoNotPrompt.TabIndex = 3;
            this.cbDoNotPrompt.Text = "Don\'t perform WebSync from this workstation";
            // 
            // btnYes
            // 
            this.btnYes.Location = new System.Drawing.Point(80, 128);
            this.btnYes.Name = "btnYes";
            this.btnYes.TabIndex = 4;
            this.btnYes.Text = "Yes";
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // btnNo
            // 
            this.btnNo.Location = new System.Drawing.Point(176, 128);
            this.btnNo.Name = "btnNo";
            this.btnNo.TabIndex = 5;
            this.btnNo.Text = "No";
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);

            // 
            // WebSyncWarning
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.Silver;
            this.ClientSize = new System.Drawing.Size(344, 174);

            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.cbDoNotPrompt);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblWarning);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(648, 648);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(10, 10);
            this.Name = "WebSyncWarning";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WebSync";
            this.Load += new System.EventHandler(this.WebSyncWarning_Load);
            this.ResumeLayout(false);
        }

        #region Button Events Code

        private void WebSyncWarning_Load(object sender, System.EventArgs e)
        {
            // A field whose setter was never called is null, and null concatenates as empty text.
            lblWarning.Text = "A WebSync was performed on " + m_wsDate + " at " + m_wsTime + " from the [" + m_machineName + "] workstation.";
        }

        private void btnYes_Click(object sender, System.EventArgs e)
        {
            m_doWebSync = true;
            handleCheckBox();
            Close();
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            handleCheckBox();
            Close();
        }

        private void handleCheckBox()
        {
            //if checked, we don't want to prompt them for starting WebSync ever again.
            if (cbDoNotPrompt.Checked == true)
            {
                RegistryKey Key;

                // CreateSubKey opens the WebSync key for writing, creating it if it does not exist.
                Key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Pelnero Dental Systems, Inc.\\Pelnero\\IDENT\\WebSync");

                // With StartTime and Interval both 0, WebSyncReminderContext's timer check returns
                // early, so this user gets no further reminders.
                Key.SetValue("StartTime", 0);
                Key.SetValue("Interval", 0);

                Key.Close();
            }
        }

        #endregion

    }
}
