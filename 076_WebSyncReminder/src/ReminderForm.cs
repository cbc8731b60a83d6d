/*
 * Shows a modal countdown dialog that asks whether to run WebSync now. The scheduler shows it
 * nearly transparent at the bottom of the screen. Each 5 ms tick of tmr moves it up one pixel and
 * raises its opacity, until its top passes the lower quarter of the virtual screen. After that,
 * autoTimer counts down once a second. The dialog closes with b_now true when the count reaches
 * zero, or with the choice made by OK or Cancel, and the caller reads that result through DoItNow.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace WebSyncReminder
{
    /// <summary>
    /// Summary description for ReminderForm.
    /// </summary>
    public class ReminderForm : Form
    {
        private RadioButton rbNow;
        private RadioButton rbLater;
        private Label label1;
        private Button btnOK;
        private System.Windows.Forms.Timer tmr;
        private bool b_now;
        private Button btnCancel;
        private PictureBox pictureBox1;
        private System.Windows.Forms.Timer autoTimer;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Matches the 15 in the label's initial text. Each autoTimer tick subtracts one before
        /// showing it, so the first update shown is 14.
        /// </summary>
        private int m_seconds = 15;

        public ReminderForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            tmr.Interval = 5;
            tmr.Start();
        }

        public bool DoItNow()
        {
            return b_now;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReminderForm));
            this.rbNow = new System.Windows.Forms.RadioButton();
            this.rbLater = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.tmr = new System.Windows.Forms.Timer(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.autoTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // rbNow
            // 
            this.rbNow.Checked = true;
            this.rbNow.Location = new System.Drawing.Point(64, 40);
            this.rbNow.Name = "rbNow";
            this.rbNow.Size = new System.Drawing.Size(144, 24);
            this.rbNow.TabIndex = 0;
            this.rbNow.TabStop = true;
            this.rbNow.Text = "Perform WebSync Now";
            // 
            // rbLater
            // 
            this.rbLater.Location = new System.Drawing.Point(64, 72);
            this.rbLater.Name = "rbLater";
            this.rbLater.Size = new System.Drawing.Size(128, 24);
            this.rbLater.TabIndex = 1;
            this.rbLater.Text = "Remind me later";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(56, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(184, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "WebSync will begin in 15 seconds.";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(56, 104);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tmr
            // 
            this.tmr.Tick += new System.EventHandler(this.TimerEventProcessor);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(152, 104);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(8, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(40, 40);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // autoTimer
            // 
            this.autoTimer.Tick += new System.EventHandler(this.AutoTimerEventProcessor);
            // 
            // ReminderForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(270, 168);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rbLater);
            this.Controls.Add(this.rbNow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ReminderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Pelnero - WebSync";
            this.ResumeLayout(false);
        }
        #endregion

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            autoTimer.Stop();
            if (rbNow.Checked)
            {
                b_now = true;
            }
            else
            {
                b_now = false;
            }

            Close();
        }

        private void AutoTimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            m_seconds--;

            string str;

            str = string.Format("WebSync will begin in {0} seconds.", m_seconds);
            label1.Text = str;
            if (m_seconds == 0)
            {
                autoTimer.Stop();

                // Perform WebSync now...
                b_now = true;

                Close();
            }
        }

        private void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            // The timer is stopped on every tick and re-enabled below only while the form is still
            // sliding, so autoTimer is started just once.
            tmr.Stop();

            //	show the form
            Location = new System.Drawing.Point(Location.X, Location.Y - 1);
            if (Opacity < .8)
                Opacity += .005;

            Refresh();
            Activate();

            int nyBottom = SystemInformation.VirtualScreen.Bottom;

            // For a virtual screen whose bottom is 1080, the threshold is 1080 - 270 = 810. The
            // form keeps rising until its top reaches 810.
            if (Location.Y > nyBottom - (nyBottom / 4))
            {
                tmr.Enabled = true;
                return;
            }
            else
            {
                autoTimer.Interval = 1000;
                autoTimer.Start();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            autoTimer.Stop();

            b_now = false;
            // Records now as LastDone with Success 1, which WebSyncReminderContext reads as a
            // completed run. "Remind me later" writes nothing, so the next timer check can prompt
            // again.
            setRegistryValues();

            Close();
        }

        private void setRegistryValues()
        {
            //	now put that date in the registry
            DateTime dt = DateTime.Now;
            RegistryKey Key;

            Key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Pelnero Dental Systems, Inc.\\Pelnero\\IDENT\\WebSync");

            Key.SetValue("LastDone", dt.ToString()); // set the value to text...
            Key.SetValue("Success", 1);
        }
    }
}
