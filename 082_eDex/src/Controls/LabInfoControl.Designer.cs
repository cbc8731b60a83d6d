namespace eDex.Controls
{
    partial class LabInfoControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.EmailTB = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.AddressLB = new System.Windows.Forms.ListBox();
            this.phoneNumbersLB = new System.Windows.Forms.ListBox();
            this.ContactName = new System.Windows.Forms.Label();
            this.LabImageBox = new System.Windows.Forms.PictureBox();
            this.CustomNotes = new eDex.Controls.CustomNoteControl();
            ((System.ComponentModel.ISupportInitialize)(this.LabImageBox)).BeginInit();
            this.SuspendLayout();
            // 
            // EmailTB
            // 
            this.EmailTB.AutoSize = true;
            this.EmailTB.Location = new System.Drawing.Point(302, 27);
            this.EmailTB.Name = "EmailTB";
            this.EmailTB.Size = new System.Drawing.Size(122, 13);
            this.EmailTB.TabIndex = 79;
            this.EmailTB.TabStop = true;
            this.EmailTB.Text = "example@microsoft.com";
            this.EmailTB.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.EmailTB_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(269, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 78;
            this.label1.Text = "Email:";
            // 
            // AddressLB
            // 
            this.AddressLB.BackColor = System.Drawing.SystemColors.Control;
            this.AddressLB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.AddressLB.ColumnWidth = 50;
            this.AddressLB.FormattingEnabled = true;
            this.AddressLB.Location = new System.Drawing.Point(123, 59);
            this.AddressLB.MultiColumn = true;
            this.AddressLB.Name = "AddressLB";
            this.AddressLB.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.AddressLB.Size = new System.Drawing.Size(353, 52);
            this.AddressLB.TabIndex = 76;
            // 
            // phoneNumbersLB
            // 
            this.phoneNumbersLB.BackColor = System.Drawing.SystemColors.Control;
            this.phoneNumbersLB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.phoneNumbersLB.ColumnWidth = 50;
            this.phoneNumbersLB.FormattingEnabled = true;
            this.phoneNumbersLB.Location = new System.Drawing.Point(123, 27);
            this.phoneNumbersLB.MultiColumn = true;
            this.phoneNumbersLB.Name = "phoneNumbersLB";
            this.phoneNumbersLB.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.phoneNumbersLB.Size = new System.Drawing.Size(140, 26);
            this.phoneNumbersLB.TabIndex = 75;
            // 
            // ContactName
            // 
            this.ContactName.AutoSize = true;
            this.ContactName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ContactName.Location = new System.Drawing.Point(120, 7);
            this.ContactName.Name = "ContactName";
            this.ContactName.Size = new System.Drawing.Size(93, 17);
            this.ContactName.TabIndex = 74;
            this.ContactName.Text = "ContactName";
            // 
            // LabImageBox
            // 
            this.LabImageBox.Location = new System.Drawing.Point(3, 3);
            this.LabImageBox.Name = "LabImageBox";
            this.LabImageBox.Size = new System.Drawing.Size(110, 115);
            this.LabImageBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.LabImageBox.TabIndex = 73;
            this.LabImageBox.TabStop = false;
            // 
            // CustomNotes
            // 
            this.CustomNotes.AutoSize = true;
            this.CustomNotes.Location = new System.Drawing.Point(5, 124);
            this.CustomNotes.Name = "CustomNotes";
            this.CustomNotes.Size = new System.Drawing.Size(474, 512);
            this.CustomNotes.TabIndex = 77;
            // 
            // LabInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.EmailTB);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CustomNotes);
            this.Controls.Add(this.AddressLB);
            this.Controls.Add(this.phoneNumbersLB);
            this.Controls.Add(this.ContactName);
            this.Controls.Add(this.LabImageBox);
            this.Name = "LabInfoControl";
            this.Size = new System.Drawing.Size(479, 643);
            ((System.ComponentModel.ISupportInitialize)(this.LabImageBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ImageList imgList = Common.HelperFunction.GenerateList(new System.Drawing.Size(128, 128));
        private System.Windows.Forms.LinkLabel EmailTB;
        private System.Windows.Forms.Label label1;
        private CustomNoteControl CustomNotes;
        private System.Windows.Forms.ListBox AddressLB;
        private System.Windows.Forms.ListBox phoneNumbersLB;
        private System.Windows.Forms.Label ContactName;
        private System.Windows.Forms.PictureBox LabImageBox;
    }
}
