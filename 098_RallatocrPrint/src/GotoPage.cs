/*
 * Modal dialog that asks for a page number through a spinner limited to 1 to 9999. OK and Cancel
 * each set DialogResult and close the form, and the caller reads PageNumber afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.Misc;

namespace Rallato.crPrint
{
	/// <summary>
	/// Dialog that asks for a page number to go to.
	/// </summary>
	public class GotoPage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown UpDownPageNum;
		private UltraButton ButtonOK;
		private UltraButton ButtonCancel;

		private System.ComponentModel.Container components = null;

		public GotoPage()
		{
			InitializeComponent();
		}

		public int PageNumber
		{
			// The control's minimum and maximum bound the value, so the cast to int cannot
			// overflow.
			get {return (int)UpDownPageNum.Value;}
		}
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			this.UpDownPageNum = new System.Windows.Forms.NumericUpDown();
			this.ButtonOK = new Infragistics.Win.Misc.UltraButton();
			this.ButtonCancel = new Infragistics.Win.Misc.UltraButton();
			((System.ComponentModel.ISupportInitialize)(this.UpDownPageNum)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Page Number:";
			// 
			// UpDownPageNum
			// 
			this.UpDownPageNum.Location = new System.Drawing.Point(8, 24);
			this.UpDownPageNum.Maximum = new System.Decimal(new int[] {
																	   9999,
																	   0,
																	   0,
																	   0});
			this.UpDownPageNum.Minimum = new System.Decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.UpDownPageNum.Name = "UpDownPageNum";
			this.UpDownPageNum.Size = new System.Drawing.Size(72, 20);
			this.UpDownPageNum.TabIndex = 1;
			this.UpDownPageNum.Value = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			// 
			// ButtonOK
			// 
			this.ButtonOK.Location = new System.Drawing.Point(104, 24);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.TabIndex = 2;
			this.ButtonOK.Text = "OK";
			this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.Location = new System.Drawing.Point(104, 56);
			this.ButtonCancel.DialogResult = DialogResult.Cancel;
			this.ButtonCancel.Name = "ButtonCancel";
			this.ButtonCancel.TabIndex = 3;
			this.ButtonCancel.Text = "Cancel";
			this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
			// 
			// GotoPage
			// 
			this.AcceptButton = this.ButtonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.ButtonCancel;
			this.ClientSize = new System.Drawing.Size(202, 95);
			this.ControlBox = false;
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.UpDownPageNum);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GotoPage";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Go To Page";
			((System.ComponentModel.ISupportInitialize)(this.UpDownPageNum)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region EventHandlers
		private void ButtonOK_Click(object sender, System.EventArgs e)
		{
			// The DialogResult set before Close is the value ShowDialog returns to the caller.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void ButtonCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion
	}
}
