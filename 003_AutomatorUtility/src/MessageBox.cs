/*
 * Shows at most one small topmost message window at a time, centred on a parent form or on the
 * primary screen's working area. Static state under a lock records whether a window exists and is
 * visible. A new call closes and replaces the current window. When the user closes it, the
 * FormClosed handler clears the state and disposes the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Automator.Utility
{
    /// <summary>
    /// The behavior of MessageBox should be "The message box must be
    /// modal when computer-based training (CBT) applications display
    /// a message box in response to a Microsoft Windows message."
    /// http://msdn.microsoft.com/en-us/library/9zwc6yff(v=VS.100).aspx
    /// So the important thing is this does not Show(Owner) for performance.
    /// </summary>
    public class MessageBox : Form
    {
        public static bool IsShown { get; private set; }
        private static MessageBox _messageBox;
        private static readonly Object Locker = new Object();
        private static bool IsCreated { get; set; }
        public static void Show(string message, string caption, Form parent)
        {
            lock (Locker)
            {
                // IsCreated is true while IsShown is false only between building a window and its
                // Show call returning. A call arriving in that gap, such as a reentrant one on the
                // same thread, is ignored.
                if (IsCreated && !IsShown) return;
                if (_messageBox != null)
                {
                    // Detaching first keeps the handler from running during this close. If it ran,
                    // it would take the lock from the UI thread while this thread waits in Invoke,
                    // and it would null _messageBox.
                    _messageBox.FormClosed -= _messageBox_FormClosed;
                    // A form must be closed on the thread that created it, so Invoke marshals
                    // Close there and blocks until it finishes.
                    if (_messageBox.InvokeRequired) _messageBox.Invoke(new Action(_messageBox.Close));
                    else _messageBox?.Close();
                }

                _messageBox = new MessageBox { Message = message, Text = caption };
                // Closing by OK resets the flags and disposes the window through this handler; a
                // replacing call detaches it first and sets the flags itself.
                _messageBox.FormClosed += _messageBox_FormClosed;
                IsCreated = true;
                var rect = parent?.DesktopBounds ?? Screen.PrimaryScreen.WorkingArea;
                // Integer centring: a 300x170 window over a parent at (100,50) sized 1000x600
                // lands at (450,265).
                _messageBox.Location = new Point(rect.X + (rect.Width - _messageBox.Width) / 2, rect.Y + (rect.Height - _messageBox.Height) / 2);
                _messageBox.Show();
                IsShown = true;
            }
        }

        /// <summary>
        /// Runs on any close while still attached, usually the OK button. It resets both flags so
        /// the next Show builds a fresh window.
        /// </summary>
        private static void _messageBox_FormClosed(object sender, FormClosedEventArgs e)
        {
            lock (Locker)
            {
                IsShown = false;
                IsCreated = false;
                if (_messageBox == null) return;
                _messageBox.Dispose();
                _messageBox = null;
            }
        }

        private string Message { set => labelMessage.Text = value; }
        private MessageBox() { InitializeComponent(); }

        private void buttonOK_Click(object sender, EventArgs e) => Close();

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
        /// StartPosition is Manual so the Location set in Show takes effect. AcceptButton lets
        /// Enter press OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();

            this.buttonOK.Location = new System.Drawing.Point(105, 97);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);

            this.labelMessage.AutoEllipsis = true;
            this.labelMessage.Location = new System.Drawing.Point(12, 9);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(260, 85);
            this.labelMessage.TabIndex = 1;
            
            this.AcceptButton = this.buttonOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(284, 134);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "MessageBox";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelMessage;
    }
}
