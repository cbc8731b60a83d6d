namespace eDex.Controls
{
    partial class PrimaryCarePhysControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.CustomNotes = new CustomNoteControl();
            this.phoneNumbersLB = new System.Windows.Forms.ListBox();
            this.ContactName = new System.Windows.Forms.Label();
            this.LabImageBox = new System.Windows.Forms.PictureBox();
            this.AddressLB = new System.Windows.Forms.ListBox();
            ((System.ComponentModel.ISupportInitialize)(this.LabImageBox)).BeginInit();
            this.SuspendLayout();
            // 
            // CustomNotes
            // 
            this.CustomNotes.AutoSize = true;
            this.CustomNotes.Location = new System.Drawing.Point(5, 124);
            this.CustomNotes.Name = "CustomNotes";
            this.CustomNotes.Size = new System.Drawing.Size(474, 512);
            this.CustomNotes.TabIndex = 89;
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
            this.phoneNumbersLB.TabIndex = 87;
            // 
            // ContactName
            // 
            this.ContactName.AutoSize = true;
            this.ContactName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ContactName.Location = new System.Drawing.Point(120, 7);
            this.ContactName.Name = "ContactName";
            this.ContactName.Size = new System.Drawing.Size(93, 17);
            this.ContactName.TabIndex = 86;
            this.ContactName.Text = "ContactName";
            // 
            // LabImageBox
            // 
            this.LabImageBox.Location = new System.Drawing.Point(3, 3);
            this.LabImageBox.Name = "LabImageBox";
            this.LabImageBox.Size = new System.Drawing.Size(110, 115);
            this.LabImageBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.LabImageBox.TabIndex = 85;
            this.LabImageBox.TabStop = false;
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
            this.AddressLB.TabIndex = 88;
            // 
            // PrimaryCarePhysControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CustomNotes);
            this.Controls.Add(this.AddressLB);
            this.Controls.Add(this.phoneNumbersLB);
            this.Controls.Add(this.ContactName);
            this.Controls.Add(this.LabImageBox);
            this.Name = "PrimaryCarePhysControl";
            this.Size = new System.Drawing.Size(479, 643);
            ((System.ComponentModel.ISupportInitialize)(this.LabImageBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private CustomNoteControl CustomNotes;
        private System.Windows.Forms.ListBox phoneNumbersLB;
        private System.Windows.Forms.Label ContactName;
        private System.Windows.Forms.PictureBox LabImageBox;
        private System.Windows.Forms.ListBox AddressLB;
    }
}
