/*
 * Message window that stays fully visible for a short time, then fades out and closes itself. The
 * caller sets the text through the public Msg label.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Rallato.TimeClock
{
    public class Message : System.Windows.Forms.Form
    {
        public System.Windows.Forms.Label Msg;
        private System.Windows.Forms.Timer MsgTimer;

        private System.ComponentModel.IContainer components;
        private float m_OpacityLevel = 0.99f;
        private int m_SolidCycles = 9;

        public Message()
        {
            InitializeComponent();
            // The countdown starts at construction, not when the form is shown.
            MsgTimer.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Message));
            this.Msg = new System.Windows.Forms.Label();
            this.MsgTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // Msg
            // 
            this.Msg.Location = new System.Drawing.Point(11, 42);
            this.Msg.Name = "Msg";
            this.Msg.Size = new System.Drawing.Size(309, 24);
            this.Msg.TabIndex = 0;
            this.Msg.Text = "A Time Clock punch has been created for DDS1 at 6:02 PM.";
            // 
            // MsgTimer
            // 
            this.MsgTimer.Interval = 190;
            this.MsgTimer.Tick += new System.EventHandler(this.MsgTimer_Tick);
            // 
            // Message
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(318, 108);
            this.ControlBox = false;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.Msg});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Message";
            this.Opacity = 0.9990000000000001;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pelnero Time Clock";
            this.ResumeLayout(false);

        }

        private void MsgTimer_Tick(object sender, EventArgs e)
        {
            // The first 9 ticks of 190 ms keep the window solid for about 1.7 seconds.
            if (m_SolidCycles > 0)
            {
                m_SolidCycles--;
                return;
            }
            // Opacity goes 0.99, 0.90, 0.81 and so on; the tenth fade tick brings it to about
            // 0.09, at or below 0.1, and the form closes.
            m_OpacityLevel -= 0.09f;
            this.Opacity = m_OpacityLevel;
            if (m_OpacityLevel <= 0.1f)
            {
                this.Close();
            }
        }
    }
}
