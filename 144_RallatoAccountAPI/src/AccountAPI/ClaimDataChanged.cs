/*
 * Shows a modal dialog that warns that entered payment data has not been posted, and turns the
 * user's button choice into a three-way PostClaimValue. Launch opens the form with ShowDialog.
 * Each button handler sets the form's DialogResult, which closes the modal form. Launch then maps
 * OK to POST_CLAIM, Ignore to CONTINUE_WITHOUT_POST and any other result to CANCEL.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AccountAPI
{
	public class ClaimDataChanged : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button PostBTN;
		private System.Windows.Forms.Button ContinueBTN;
		private System.Windows.Forms.Button CancelBTN;

		public enum PostClaimValue : short
		{
			POST_CLAIM=0,
			CONTINUE_WITHOUT_POST,
			CANCEL
		}

		public ClaimDataChanged()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public static PostClaimValue Launch()
		{
			PostClaimValue returnVal = PostClaimValue.CANCEL;

			DialogResult result = (new ClaimDataChanged()).ShowDialog();

			// Escape (CancelButton is CancelBTN) and closing from the title bar both give
			// DialogResult.Cancel, so they land in the final CANCEL branch.
			if (result == DialogResult.OK)
			{	returnVal = PostClaimValue.POST_CLAIM;}
			else if (result == DialogResult.Ignore)
			{	returnVal = PostClaimValue.CONTINUE_WITHOUT_POST;}
			else
			{	returnVal = PostClaimValue.CANCEL;}

			return returnVal;
		}

		private void PostBTN_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}
		private void ContinueBTN_Click(object sender, EventArgs e)
		{
			// Ignore is the marker for "continue without posting"; Launch depends on this exact
			// value to return CONTINUE_WITHOUT_POST.
			this.DialogResult = DialogResult.Ignore;
		}
		private void CancelBTN_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.PostBTN = new System.Windows.Forms.Button();
			this.ContinueBTN = new System.Windows.Forms.Button();
			this.CancelBTN = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(296, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "The information in the Enter Payment group box has not been";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(10, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(237, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "posted for the currently selected insurance claim.";
			// 
			// PostBTN
			// 
			this.PostBTN.Location = new System.Drawing.Point(73, 40);
			this.PostBTN.Name = "PostBTN";
			this.PostBTN.Size = new System.Drawing.Size(167, 26);
			this.PostBTN.TabIndex = 2;
			this.PostBTN.Text = "&Post the Claim and Continue";
			this.PostBTN.UseVisualStyleBackColor = true;
			this.PostBTN.Click += new System.EventHandler(this.PostBTN_Click);
			// 
			// ContinueBTN
			// 
			this.ContinueBTN.Location = new System.Drawing.Point(73, 73);
			this.ContinueBTN.Name = "ContinueBTN";
			this.ContinueBTN.Size = new System.Drawing.Size(167, 26);
			this.ContinueBTN.TabIndex = 3;
			this.ContinueBTN.Text = "&Continue without Posting";
			this.ContinueBTN.UseVisualStyleBackColor = true;
			this.ContinueBTN.Click += new System.EventHandler(this.ContinueBTN_Click);
			// 
			// CancelBTN
			// 
			this.CancelBTN.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBTN.Location = new System.Drawing.Point(73, 106);
			this.CancelBTN.Name = "CancelBTN";
			this.CancelBTN.Size = new System.Drawing.Size(167, 26);
			this.CancelBTN.TabIndex = 4;
			this.CancelBTN.Text = "Cancel";
			this.CancelBTN.UseVisualStyleBackColor = true;
			this.CancelBTN.Click += new System.EventHandler(this.CancelBTN_Click);
			// 
			// ClaimDataChanged
			// 
			this.AcceptButton = this.PostBTN;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.CancelBTN;
			this.ClientSize = new System.Drawing.Size(312, 144);
			this.Controls.Add(this.CancelBTN);
			this.Controls.Add(this.ContinueBTN);
			this.Controls.Add(this.PostBTN);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ClaimDataChanged";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Post Claim?";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
