/*
 * User control with From and To text boxes for picking a guarantor range. Each '>...' button opens
 * the guarantor picker; when a non-zero id comes back, it stores a Patient for that end and shows
 * its Name_LFM. Leaving a box empty resets it to '<ALL>', and clicking a box that shows '<ALL>'
 * selects the text for overtyping. VerifyFromToTextBoxes compares the two texts before the caller
 * uses them.
 */
namespace Rallato.Office.API.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Rallato.POAssist;
	using Rallato.Shared.Forms;

    public class SelectPatientRange : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button btnPatTo;
		private System.Windows.Forms.Button btnPatFrom;
		private System.Windows.Forms.TextBox textBoxPatTo;
		private System.Windows.Forms.TextBox textBoxPatFrom;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Patient SelectedPatientFrom { get; set; }
        public Patient SelectedPatientTo { get; set; }


        public SelectPatientRange()
		{
			InitializeComponent();
            // Both ends start unset; typing in a box does not change these properties, only the
            // picker buttons do.
            SelectedPatientFrom = null;
            SelectedPatientTo = null;
        }

		private void TextBoxPatFrom_Leave(object sender, System.EventArgs e)
		{
			if(textBoxPatFrom.Text.Length<1)
			{
				textBoxPatFrom.Text = "<ALL>";
			}
		}

		private void TextBoxPatTo_Leave(object sender, System.EventArgs e)
		{
			if(textBoxPatTo.Text.Length<1)
			{
				textBoxPatTo.Text = "<ALL>";
			}
		}

		private void PatFrom_Click(object sender, System.EventArgs e)
		{
			int patID = 0;

			// A zero id after the picker leaves the previous patient and text unchanged.
			SelectGuarantor.Launch(ref patID);
			if(patID != 0)
			{
				SelectedPatientFrom = new Patient(patID);
                textBoxPatFrom.Text = SelectedPatientFrom.Name_LFM;
			}
		}

		private void PatTo_Click(object sender, System.EventArgs e)
		{
			int patID = 0;

			SelectGuarantor.Launch(ref patID);
			if(patID != 0)
			{
                SelectedPatientTo = new Patient(patID);
                textBoxPatTo.Text = SelectedPatientTo.Name_LFM;
			}
		}

		public string PatientFromText
		{
			get {return textBoxPatFrom.Text;}
			set {textBoxPatFrom.Text=value;}
		}

		public string PatientToText
		{
			get {return textBoxPatTo.Text;}
			set {textBoxPatTo.Text=value;}
		}

		/// <summary>
		/// Any '&lt;ALL&gt;' end makes the range valid. Otherwise a case-insensitive compare
		/// rejects a From after To with a message box, so 'Smith' to 'Adams' fails while 'adams' to
		/// 'ADAMS' passes.
		/// </summary>
		public bool VerifyFromToTextBoxes()
		{
			bool valid=true;

			if(String.Compare(textBoxPatFrom.Text, "<ALL>")==0 || String.Compare(textBoxPatTo.Text, "<ALL>")==0)
			{
				valid = true;
			}
			else
			{
				if(String.Compare(textBoxPatFrom.Text, textBoxPatTo.Text, true) > 0)
				{
					System.Windows.Forms.MessageBox.Show("Invalid Guarantor Range", "Pelnero Reports");
					valid=false;
				}
			}
			return valid;
		}
		/// <summary>
		/// Selects the From text before focusing so the user can overtype it at once.
		/// </summary>
		public void SetFocus()
		{
			textBoxPatFrom.SelectAll();
			textBoxPatFrom.Focus();
		}

		private void TextBoxPatFrom_Click(object sender, System.EventArgs e)
		{			
			if(textBoxPatFrom.Text=="<ALL>")
			{
				textBoxPatFrom.SelectAll();
			}
		}

		private void TextBoxPatTo_Click(object sender, System.EventArgs e)
		{
			if(textBoxPatTo.Text=="<ALL>")
			{
				textBoxPatTo.SelectAll();
			}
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnPatTo = new System.Windows.Forms.Button();
			this.btnPatFrom = new System.Windows.Forms.Button();
			this.textBoxPatTo = new System.Windows.Forms.TextBox();
			this.textBoxPatFrom = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnPatTo
			// 
			this.btnPatTo.Location = new System.Drawing.Point(245, 35);
			this.btnPatTo.Name = "btnPatTo";
			this.btnPatTo.Size = new System.Drawing.Size(32, 23);
			this.btnPatTo.TabIndex = 11;
			this.btnPatTo.Text = ">...";
			this.btnPatTo.UseVisualStyleBackColor = true;
			this.btnPatTo.Click += new System.EventHandler(this.PatTo_Click);
			// 
			// btnPatFrom
			// 
			this.btnPatFrom.Location = new System.Drawing.Point(245, 3);
			this.btnPatFrom.Name = "btnPatFrom";
			this.btnPatFrom.Size = new System.Drawing.Size(32, 23);
			this.btnPatFrom.TabIndex = 10;
			this.btnPatFrom.Text = ">...";
			this.btnPatFrom.UseVisualStyleBackColor = true;
			this.btnPatFrom.Click += new System.EventHandler(this.PatFrom_Click);
			// 
			// textBoxPatTo
			// 
			this.textBoxPatTo.Location = new System.Drawing.Point(43, 36);
			this.textBoxPatTo.Name = "textBoxPatTo";
			this.textBoxPatTo.Size = new System.Drawing.Size(196, 20);
			this.textBoxPatTo.TabIndex = 9;
			this.textBoxPatTo.Text = "<ALL>";
			this.textBoxPatTo.Click += new System.EventHandler(this.TextBoxPatTo_Click);
			this.textBoxPatTo.Leave += new System.EventHandler(this.TextBoxPatTo_Leave);
			// 
			// textBoxPatFrom
			// 
			this.textBoxPatFrom.Location = new System.Drawing.Point(43, 5);
			this.textBoxPatFrom.Name = "textBoxPatFrom";
			this.textBoxPatFrom.Size = new System.Drawing.Size(196, 20);
			this.textBoxPatFrom.TabIndex = 8;
			this.textBoxPatFrom.Text = "<ALL>";
			this.textBoxPatFrom.Click += new System.EventHandler(this.TextBoxPatFrom_Click);
			this.textBoxPatFrom.Leave += new System.EventHandler(this.TextBoxPatFrom_Leave);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(23, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "To:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(33, 13);
			this.label1.TabIndex = 6;
			this.label1.Text = "From:";
			// 
			// SelectPatientRange
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnPatTo);
			this.Controls.Add(this.btnPatFrom);
			this.Controls.Add(this.textBoxPatTo);
			this.Controls.Add(this.textBoxPatFrom);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "SelectPatientRange";
			this.Size = new System.Drawing.Size(283, 62);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
