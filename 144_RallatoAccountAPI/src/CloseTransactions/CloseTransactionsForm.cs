/*
 * Shows a modal dialog where the user picks how many months back to close ledger transactions,
 * within the spinner's designer range of 1 to 11, and shows the last closed month read from the
 * totals table. Callers use the static Launch method. It builds the form, clamps the starting
 * offset into the spinner range and shows the dialog, then returns the chosen offset together with
 * a matching description line.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.PORep.Finance;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.AccountAPI.CloseTransactions
{
	/// <summary>
	/// Summary description for CloseTransactionsForm.
	/// </summary>
	public class CloseTransactionsForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown _monthUpDown;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.Label _lastCloseDateLabel;

		public CloseTransactionsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent, because it appends to the label text that the
			// designer sets.
			SetLastRunLabel();
		}
		private void SetLastRunLabel()
		{
			try
			{
				// Takes the newest totals row of type 1, ordered by year and then by month, so the
				// result is the most recent closed period.
				List<TotalsRecord> lastTotals = Manager.GetNewConnection().ExecuteSQLQuerySelect<TotalsRecord>(@"SELECT TOP 1 yr,mon FROM admin.totals WHERE totalstype = 1 ORDER BY yr DESC, mon DESC");
				if(lastTotals.Count > 0)
				{
					// Appends to the designer prefix with no space, giving text of the form "Last
					// Closed Month:M/Y".
					_lastCloseDateLabel.Text += string.Format("{0}/{1}", lastTotals[0].Month, lastTotals[0].Year);
				}
				else
				{
					_lastCloseDateLabel.Text = String.Empty;
				}
			}
			catch(Exception)
			{
				// Any query failure is swallowed and the label is blanked, so the dialog still
				// opens.
				Console.WriteLine("There was an error getting the last closed date");
				_lastCloseDateLabel.Text = String.Empty;
			}
		}

		public static System.Windows.Forms.DialogResult Launch(int initalOffset, out int currentOffset, out string lineDescription)
		{
			CloseTransactionsForm ct_form = new CloseTransactionsForm();
			// Out-of-range offsets are clamped, with values below 1 becoming 1 and values above 11
			// becoming 11, because setting a NumericUpDown Value outside Minimum/Maximum throws.
			if((decimal)initalOffset < ct_form._monthUpDown.Minimum)
			{
				Console.WriteLine("[D]Initial Offset less than one defaulting back to 1.");
				initalOffset = 1;
			}
			if((decimal)initalOffset > ct_form._monthUpDown.Maximum)
			{
				Console.WriteLine("[D]Initial Offset less than one defaulting back to 1.");
				initalOffset = (byte)ct_form._monthUpDown.Maximum;
			}
			ct_form._monthUpDown.Value = (decimal)initalOffset;
			ct_form.ShowDialog();
			if(ct_form.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				currentOffset = (int)ct_form._monthUpDown.Value;
				if(currentOffset == 1)
				{	//Use singular line description
					lineDescription = "Close transactions older than 1 Month(s) ago.";
				}
				else
				{	//Use Plural line description
					lineDescription = "Close transactions older than " + currentOffset.ToString() + " Month(s) ago.";
				}

			}
			else
			{
				// On Cancel the caller gets back the clamped initial offset and an empty
				// description.
				currentOffset	= initalOffset;
				lineDescription = string.Empty;
			}
			return ct_form.DialogResult;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{//Dispose the component container.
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
			this.label1 = new System.Windows.Forms.Label();
			this._monthUpDown = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this._cancelButton = new System.Windows.Forms.Button();
			this._okButton = new System.Windows.Forms.Button();
			this._lastCloseDateLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this._monthUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(177, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Close transactions from the previous";
			// 
			// _monthUpDown
			// 
			this._monthUpDown.Location = new System.Drawing.Point(189, 10);
			this._monthUpDown.Maximum = new decimal(new int[] {
            11,
            0,
            0,
            0});
			this._monthUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this._monthUpDown.Name = "_monthUpDown";
			this._monthUpDown.Size = new System.Drawing.Size(38, 20);
			this._monthUpDown.TabIndex = 1;
			this._monthUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._monthUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(232, 13);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(94, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "month(s) and prior.";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 33);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(300, 34);
			this.label3.TabIndex = 3;
			this.label3.Text = "This process will move transactions in the Ledger to \'History\'.";
			// 
			// _cancelButton
			// 
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Location = new System.Drawing.Point(238, 65);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size(75, 23);
			this._cancelButton.TabIndex = 4;
			this._cancelButton.Text = "Cancel";
			this._cancelButton.UseVisualStyleBackColor = true;
			// 
			// _okButton
			// 
			this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._okButton.Location = new System.Drawing.Point(156, 65);
			this._okButton.Name = "_okButton";
			this._okButton.Size = new System.Drawing.Size(75, 23);
			this._okButton.TabIndex = 5;
			this._okButton.Text = "OK";
			this._okButton.UseVisualStyleBackColor = true;
			// 
			// _lastCloseDateLabel
			// 
			this._lastCloseDateLabel.AutoSize = true;
			this._lastCloseDateLabel.Location = new System.Drawing.Point(12, 70);
			this._lastCloseDateLabel.Name = "_lastCloseDateLabel";
			this._lastCloseDateLabel.Size = new System.Drawing.Size(98, 13);
			this._lastCloseDateLabel.TabIndex = 6;
			this._lastCloseDateLabel.Text = "Last Closed Month:";
			// 
			// CloseTransactionsForm
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(329, 99);
			this.Controls.Add(this._lastCloseDateLabel);
			this.Controls.Add(this._okButton);
			this.Controls.Add(this._cancelButton);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this._monthUpDown);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CloseTransactionsForm";
			this.Text = "Close Transactions for Unclosed Month";
			((System.ComponentModel.ISupportInitialize)(this._monthUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
