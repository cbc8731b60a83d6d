/*
 * A dialog that edits the name and recurrence pattern of a task queue passed in by the caller. The
 * constructor copies the queue's description and pattern into the text box and the recurrence
 * control. The text box's cue text is kept equal to the recurrence description as the pattern
 * changes. OK validates the pattern, writes the name and pattern back onto the same queue object
 * and closes with DialogResult.OK. Cancel closes without touching the queue.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rallato.RTask.Engine.Forms
{
	/// <summary>
	/// Form for editing a queue
	/// </summary>
	public class NewQueueForm : System.Windows.Forms.Form
	{
		#region Private Members
		Rallato.Common.RecurringTasks.IRTaskQueue _queueData = null;
		List<string> _queueNames = null;

		private NewQueueForm(Rallato.Common.RecurringTasks.IRTaskQueue queueData, List<string> queueNames)
		{
			InitializeComponent();
			
			_queueData = queueData;
			_queueNames = queueNames;

			_descriptionTextBox.Text = _queueData.Description;
			
			if(_queueData.HasValidDBId)
				this.Text = "New Queue";
			else
				this.Text = "Edit Queue";

			_recurranceControl.CurrentPatternData = _queueData.PatternData;
			// The cue text holds the generated recurrence description, which OK stores as the name
			// when the box is left blank.
			_descriptionTextBox.CueText = _recurranceControl.GetRecurranceDescription();
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		private Rallato.Controls.CueTextBox _descriptionTextBox;
		private Rallato.Controls.Core.DateRecurrance.RecurranceControl _recurranceControl;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button _okayButton;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.label2 = new System.Windows.Forms.Label();
            this._okayButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this._recurranceControl = new Rallato.Controls.Core.DateRecurrance.RecurranceControl();
            this._descriptionTextBox = new Rallato.Controls.CueTextBox();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label2.Location = new System.Drawing.Point(0, 35);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(493, 2);
            this.label2.TabIndex = 6;
            // 
            // _okayButton
            // 
            this._okayButton.Location = new System.Drawing.Point(325, 209);
            this._okayButton.Name = "_okayButton";
            this._okayButton.Size = new System.Drawing.Size(75, 23);
            this._okayButton.TabIndex = 7;
            this._okayButton.Text = "OK";
            this._okayButton.UseVisualStyleBackColor = true;
            this._okayButton.Click += new System.EventHandler(this.OkayButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(405, 209);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 8;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Queue Name:";
            // 
            // _recurranceControl
            // 
            this._recurranceControl.Location = new System.Drawing.Point(4, 49);
            this._recurranceControl.Name = "_recurranceControl";
            this._recurranceControl.Size = new System.Drawing.Size(489, 150);
            this._recurranceControl.TabIndex = 1;
            this._recurranceControl.PatternChanged += new System.EventHandler(this.RecurranceControl_PatternChanged);
            // 
            // _descriptionTextBox
            // 
            this._descriptionTextBox.CueText = "Enter Queue Name";
            this._descriptionTextBox.Location = new System.Drawing.Point(99, 9);
            this._descriptionTextBox.Name = "_descriptionTextBox";
            this._descriptionTextBox.Size = new System.Drawing.Size(386, 20);
            this._descriptionTextBox.TabIndex = 0;
            // 
            // NewQueueForm
            // 
            this.AcceptButton = this._okayButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(493, 239);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okayButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._recurranceControl);
            this.Controls.Add(this._descriptionTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "NewQueueForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New/Edit Queue";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Launch the form to create or edit a queue
		/// </summary>
		public static DialogResult Launch(Rallato.Common.RecurringTasks.IRTaskQueue queueData, List<string> queueNames)
		{
			NewQueueForm frm = new NewQueueForm(queueData, queueNames);
			return frm.ShowDialog();		
		}
		#endregion
		#region Private Methods
		/// <summary>
		/// Save the queue name and recurrence pattern
		/// </summary>
		private void OkayButton_Click(object sender, System.EventArgs e) 
		{
			// A weekly pattern with no weekday chosen is rejected and the dialog stays open, so
			// the queue is left unchanged.
			if(_recurranceControl.CurrentPatternData.WeekArray.Count == 0 && _recurranceControl.CurrentPatternData.RecurrencePattern == Rallato.Common.RecurringTasks.ERecurrancePattern.Weekly)
			{
				MessageBox.Show("You must select at least one day of the week to run on.", "Practice Manager");
			}
			else
			{
				// TrimEnd makes a name of only spaces count as blank: "   " becomes empty, so the
				// current cue text is stored instead.
				if(_descriptionTextBox.Text.TrimEnd() == String.Empty)
					_queueData.Description = _descriptionTextBox.CueText;
				else
					_queueData.Description = _descriptionTextBox.Text;

                _queueData.PatternData = _recurranceControl.CurrentPatternData;

				// Setting DialogResult before Close is what makes Launch return OK to the caller.
				this.DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Our recurrence pattern has changed, update our description
		/// </summary>
		private void RecurranceControl_PatternChanged(object sender, System.EventArgs e)
		{
			_descriptionTextBox.CueText = _recurranceControl.GetRecurranceDescription();
		}
		#endregion
	}
}
