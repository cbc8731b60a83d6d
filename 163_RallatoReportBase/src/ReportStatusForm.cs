/*
 * Shows a progress window for a long report run, with one bar counting report steps and one
 * showing the percent done within the current step. SetupAndShow must come first: it installs the
 * form as an application message filter, so input to every other window is swallowed, and it gives
 * the caller a wait cursor. ShowProgress, UpdateProgress and MarkProcessProgressComplete then move
 * the bars and make the form visible once its delay has passed. The first two also pump messages
 * and return false after a confirmed cancel. Finish removes the filter, disposes the form and
 * restores the cursor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Microsoft.Win32;
using System.Diagnostics;

namespace Rallato.ReportBase
{
	public class ReportStatusForm : System.Windows.Forms.Form, IMessageFilter
	{
		private const int WM_PAINT = 0x000F;
		/// <summary>
		/// The first progress call after this moment makes the form visible. MinValue means it is
		/// shown at once.
		/// </summary>
		private System.DateTime showTime;
		private bool allowCancel;
		/// <summary>
		/// Set by the cancel button after confirmation, and read after each DoEvents in
		/// ShowProgress and UpdateProgress.
		/// </summary>
		private bool pleaseAbort;
		private bool pleaseMinimize;
		private string m_MessageBoxTitle;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button eCancel;
		private System.Windows.Forms.ProgressBar eReportBar;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.ProgressBar eProcessBar;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label processProgressLbl;
		/// <summary>
		/// Holds the cursor the caller had before SetupAndShow replaced it, so that Finish can put
		/// it back.
		/// </summary>
		private System.Windows.Forms.Cursor priorCursor = Cursors.Default;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.TextBox textBox1;
	
		public ReportStatusForm()
		{
			InitializeComponent();
			notifyIcon1.Text = "Processing Report";
			m_MessageBoxTitle = "Practice Advisor Report";
		}

		public void SetDialogTitle(string newTitle)
		{
			this.Text = newTitle;
		}

		public void SetMessageBoxTitle(string newTitle)
		{
			m_MessageBoxTitle = newTitle;
		}

		/// <summary>
		/// A null caller falls back to the first open form. If no form is open, the method returns
		/// before any setup, so no filter is installed and no flags are reset. totalProcesses
		/// becomes the report bar's Maximum, so it should match the number of ShowProgress calls
		/// that pass text. Each such call adds one, and ProgressBar rejects a Value above Maximum.
		/// </summary>
		public void SetupAndShow(Form caller, string msg1, bool delayedDisplay,
			int totalProcesses, bool allowCancel)
		{
			if (null == caller)
			{
				if (Application.OpenForms.Count == 0)
					return;
				caller = Application.OpenForms[0];
			}

			this.pleaseAbort = false;
			this.pleaseMinimize = false;
			this.allowCancel = allowCancel;
			this.eCancel.Visible = allowCancel;
			this.listBox1.Items.Add(msg1);
			this.eReportBar.Value = 0;
			this.eProcessBar.Value = 0;

            this.eReportBar.Maximum = totalProcesses;
			this.eReportBar.Step = 1;

			// With delayedDisplay, the form stays hidden until a progress call arrives more than
			// half a second later, so short runs show no window. Otherwise ShowProgress(null)
			// shows the form now without advancing the report bar.
			if (delayedDisplay)
				this.showTime = System.DateTime.UtcNow.AddSeconds(.5);
			else
			{
				this.showTime = System.DateTime.MinValue;
				ShowProgress(null);
			}

			if (null != caller)
			{
				this.priorCursor = caller.Cursor;
				caller.Cursor = Cursors.WaitCursor;
			}

			// From here until Finish, or until an abort, PreFilterMessage sees every message
			// posted to the application's loop.
			Application.AddMessageFilter(this);
		}

		/// <summary>
		/// Starts a new process: the process bar goes back to 0 and its label is reset. A non-null
		/// text updates the caption, adds a list line and moves the report bar up one step. Returns
		/// false once a cancel has been confirmed, after removing the filter and hiding the form.
		/// </summary>
		public bool ShowProgress(string displayValue)
		{
			bool success = true;
            this.eProcessBar.Value = 0;
            this.processProgressLbl.Text = "Process Progress";
			if (null != displayValue)
			{
				this.label2.Text = displayValue;
				this.listBox1.Items.Add(displayValue);
			
				this.eReportBar.Value = this.eReportBar.Value + 1;
			}
			if (!this.Visible && this.showTime < System.DateTime.UtcNow)
			{
				this.Show();
				this.Cursor = Cursors.WaitCursor;

				if (this.eCancel.Visible)
					this.eCancel.Focus();
			}
			// Selecting the last item scrolls it into view, and clearing the selection right after
			// leaves no highlight.
			if (this.listBox1.Items != null && this.listBox1.Items.Count > 1)
			{
				this.listBox1.SelectedIndex = this.listBox1.Items.Count - 1;
				this.listBox1.SelectedIndex = -1;
			}

			// Pumping pending messages here is what lets a click on Cancel reach eCancel_Click
			// while the caller is busy. The filter lets only this form and its button through.
			Application.DoEvents();

			// Nothing in this class clears pleaseAbort after it is set, so every later call also
			// returns false.
			if (this.pleaseAbort)
			{
				Application.RemoveMessageFilter(this);
				this.Hide();
				success = false;
			}

			if (this.pleaseMinimize)
				this.Hide();

			return success;
		}

        public void SetProgressSteps(int step)
        {
            this.eProcessBar.Step = step;
        }

        public bool UpdateProgress(double percent)
        {
            return UpdateProgress(percent, "");
        }
        /// <summary>
        /// The percent is truncated into the bar: for example, 42.9 gives 42 and, with empty
        /// labelText, the label reads "Process Progress - 42%". Zero or a negative percent leaves
        /// the bar as it is. A value the bar rejects (the designer sets no Maximum, so the default
        /// range 0 to 100 applies) throws, and the empty catch swallows it. labelText must not be
        /// null, and a non-empty one leaves the label unchanged.
        /// </summary>
        public bool UpdateProgress(double percent, string labelText)
        {
            bool success = true;
            if (percent > 0)
            {
                try
                {
                    this.eProcessBar.Value = (int)percent;
                }
                catch
                {
                }
            }
            if (labelText.Length == 0)
            {
                try
                {
                    this.processProgressLbl.Text = "Process Progress - " + this.eProcessBar.Value.ToString() + "%";
                }
                catch
                {
                }
            }
            
            if (!this.Visible && this.showTime < System.DateTime.UtcNow)
            {
                this.Show();
                this.Cursor = Cursors.WaitCursor;

                if (this.eCancel.Visible)
                    this.eCancel.Focus();
            }

            Application.DoEvents();

            if (this.pleaseAbort)
            {
                Application.RemoveMessageFilter(this);
                this.Hide();
                success = false;
            }

            if (this.pleaseMinimize)
                this.Hide();

            return success;
        }

        /// <summary>
        /// Forces 100%, then blocks the UI thread for one second so the full bar stays on screen.
        /// It blocks for another second if this call is what shows the form. No messages are pumped
        /// and no cancel is checked.
        /// </summary>
        public void MarkProcessProgressComplete()
        {
            try
            {
                this.eProcessBar.Value = 100;
                this.processProgressLbl.Text = "Process Progress - 100%";
            }
            catch
            {
            }
            System.Threading.Thread.Sleep(1000);

            if (!this.Visible && this.showTime < System.DateTime.UtcNow)
            {
                this.Show();
                this.Cursor = Cursors.WaitCursor;

                if (this.eCancel.Visible)
                    this.eCancel.Focus();
                System.Threading.Thread.Sleep(1000);
            }

        }

        /// <summary>
        /// Adds a list line without touching the bars, pumping messages or checking for a cancel.
        /// </summary>
        public void UpdateListBox(string displayValue)
        {
            if (null != displayValue)
            {
                this.listBox1.Items.Add(displayValue);
            }

            if (!this.Visible && this.showTime < System.DateTime.UtcNow)
            {
                this.Show();
                this.Cursor = Cursors.WaitCursor;

                if (this.eCancel.Visible)
                    this.eCancel.Focus();
            }
            if (this.listBox1.Items != null && this.listBox1.Items.Count > 1)
            {
                this.listBox1.SelectedIndex = this.listBox1.Items.Count - 1;
                this.listBox1.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Returning true drops the message before it is dispatched. While the form is hidden, even
        /// messages for its own window are dropped, so all input to the application stays blocked
        /// until the filter is removed.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
		{
			// Don't block repaints, even though they're non-queued messages
			if (m.Msg == WM_PAINT)
				return false;

			// See whether it's a message that's blocked
			if (this.Visible)
			{
				// Messages for this window or its cancel button can flow
				if (m.HWnd == this.Handle
					|| m.HWnd == this.eCancel.Handle)
					return false;
			}

			// This is a message that's to be blocked for the duration.
			return true;
		}
			
		/// <summary>
		/// Answering No leaves the run going. On Yes, the abort takes effect at the next
		/// ShowProgress or UpdateProgress call, which then returns false.
		/// </summary>
		private void eCancel_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show("The report will be canceled when it finishes the current process.  The "
				+ "report will not be generated.\r\n\nContinue?",
				this.m_MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question)
				== DialogResult.Yes)
				this.pleaseAbort = true;
		}

		/// <summary>
		/// The form is disposed here, so it cannot be shown again. The cursor is restored on the
		/// caller, or else on the first open form; if no form is open, nothing is restored.
		/// Exceptions are shown in an error box instead of being thrown.
		/// </summary>
		public void Finish(Form caller)
		{
			try
			{
				Application.DoEvents();
				this.Hide();
				Application.RemoveMessageFilter(this);
				this.Dispose();

				if (null == caller)
				{
					if (Application.OpenForms.Count == 0)
						return;
					caller = Application.OpenForms[0];
				}

				if (null != caller)
					caller.Cursor = this.priorCursor;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Status Form", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportStatusForm));
			this.eCancel = new System.Windows.Forms.Button();
			this.eReportBar = new System.Windows.Forms.ProgressBar();
			this.label2 = new System.Windows.Forms.Label();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.eProcessBar = new System.Windows.Forms.ProgressBar();
			this.label3 = new System.Windows.Forms.Label();
			this.processProgressLbl = new System.Windows.Forms.Label();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// eCancel
			// 
			this.eCancel.Location = new System.Drawing.Point(279, 349);
			this.eCancel.Name = "eCancel";
			this.eCancel.Size = new System.Drawing.Size(75, 23);
			this.eCancel.TabIndex = 0;
			this.eCancel.Text = "&Cancel";
			this.eCancel.UseVisualStyleBackColor = true;
			this.eCancel.Click += new System.EventHandler(this.eCancel_Click);
			// 
			// eReportBar
			// 
			this.eReportBar.Location = new System.Drawing.Point(34, 270);
			this.eReportBar.Name = "eReportBar";
			this.eReportBar.Size = new System.Drawing.Size(320, 23);
			this.eReportBar.Step = 5;
			this.eReportBar.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(31, 98);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(35, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "label2";
			// 
			// listBox1
			// 
			this.listBox1.FormattingEnabled = true;
			this.listBox1.Location = new System.Drawing.Point(34, 125);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(320, 121);
			this.listBox1.TabIndex = 4;
			// 
			// eProcessBar
			// 
			this.eProcessBar.Location = new System.Drawing.Point(34, 317);
			this.eProcessBar.Name = "eProcessBar";
			this.eProcessBar.Size = new System.Drawing.Size(320, 23);
			this.eProcessBar.TabIndex = 5;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(34, 253);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(83, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "Report Progress";
			// 
			// processProgressLbl
			// 
			this.processProgressLbl.AutoSize = true;
			this.processProgressLbl.Location = new System.Drawing.Point(34, 300);
			this.processProgressLbl.Name = "processProgressLbl";
			this.processProgressLbl.Size = new System.Drawing.Size(89, 13);
			this.processProgressLbl.TabIndex = 7;
			this.processProgressLbl.Text = "Process Progress";
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = "notifyIcon1";
			this.notifyIcon1.Visible = true;
			// 
			// textBox1
			// 
			this.textBox1.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox1.Location = new System.Drawing.Point(11, 13);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(365, 75);
			this.textBox1.TabIndex = 9;
			this.textBox1.Text = resources.GetString("textBox1.Text");
			// 
			// ReportStatusForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(384, 383);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.processProgressLbl);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.eProcessBar);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.eReportBar);
			this.Controls.Add(this.eCancel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "ReportStatusForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Processing Report";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
