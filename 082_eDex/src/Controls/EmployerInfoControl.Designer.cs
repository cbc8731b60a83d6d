namespace eDex.Controls
{
    partial class EmployerInfoControl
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
            this.AddressLB = new System.Windows.Forms.ListBox();
            this.phoneNumbersLB = new System.Windows.Forms.ListBox();
            this.EmployerName = new System.Windows.Forms.Label();
            this.EmployerImageBox = new System.Windows.Forms.PictureBox();
            this.linkedInsuranceLB = new eDex.Controls.LinkedListBox();
            this.CustomNotes = new eDex.Controls.CustomNoteControl();
            this.EmployedPatientsLB = new eDex.Controls.LinkedListBox();
            ((System.ComponentModel.ISupportInitialize)(this.EmployerImageBox)).BeginInit();
            this.SuspendLayout();
            // 
            // AddressLB
            // 
            this.AddressLB.BackColor = System.Drawing.SystemColors.Control;
            this.AddressLB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.AddressLB.ColumnWidth = 50;
            this.AddressLB.FormattingEnabled = true;
            this.AddressLB.Location = new System.Drawing.Point(129, 51);
            this.AddressLB.MultiColumn = true;
            this.AddressLB.Name = "AddressLB";
            this.AddressLB.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.AddressLB.Size = new System.Drawing.Size(345, 39);
            this.AddressLB.TabIndex = 60;
            // 
            // phoneNumbersLB
            // 
            this.phoneNumbersLB.BackColor = System.Drawing.SystemColors.Control;
            this.phoneNumbersLB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.phoneNumbersLB.ColumnWidth = 50;
            this.phoneNumbersLB.FormattingEnabled = true;
            this.phoneNumbersLB.Location = new System.Drawing.Point(131, 32);
            this.phoneNumbersLB.MultiColumn = true;
            this.phoneNumbersLB.Name = "phoneNumbersLB";
            this.phoneNumbersLB.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.phoneNumbersLB.Size = new System.Drawing.Size(236, 13);
            this.phoneNumbersLB.TabIndex = 57;
            // 
            // EmployerName
            // 
            this.EmployerName.AutoSize = true;
            this.EmployerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EmployerName.Location = new System.Drawing.Point(126, 12);
            this.EmployerName.Name = "EmployerName";
            this.EmployerName.Size = new System.Drawing.Size(108, 17);
            this.EmployerName.TabIndex = 44;
            this.EmployerName.Text = "Employer Name";
            // 
            // EmployerImageBox
            // 
            this.EmployerImageBox.Location = new System.Drawing.Point(9, 8);
            this.EmployerImageBox.Name = "EmployerImageBox";
            this.EmployerImageBox.Size = new System.Drawing.Size(110, 115);
            this.EmployerImageBox.TabIndex = 43;
            this.EmployerImageBox.TabStop = false;
            // 
            // linkedInsuranceLB
            // 
            this.linkedInsuranceLB.AutoSize = true;
            this.linkedInsuranceLB.DescriptionText = "Linked Insurance Plans: ";
            this.linkedInsuranceLB.Location = new System.Drawing.Point(9, 129);
            this.linkedInsuranceLB.Name = "linkedInsuranceLB";
            this.linkedInsuranceLB.Size = new System.Drawing.Size(467, 104);
            this.linkedInsuranceLB.TabIndex = 64;
            this.linkedInsuranceLB.OnRequestNewPreview += new eDex.Controls.RequestNewPreview(this.Call_OnRequestNewPreview);
            // 
            // CustomNotes
            // 
            this.CustomNotes.AutoSize = true;
            this.CustomNotes.Location = new System.Drawing.Point(11, 343);
            this.CustomNotes.Name = "CustomNotes";
            this.CustomNotes.Size = new System.Drawing.Size(463, 289);
            this.CustomNotes.TabIndex = 63;
            // 
            // EmployedPatientsLB
            // 
            this.EmployedPatientsLB.AutoSize = true;
            this.EmployedPatientsLB.DescriptionText = "Employed Patients:";
            this.EmployedPatientsLB.Location = new System.Drawing.Point(9, 233);
            this.EmployedPatientsLB.Name = "EmployedPatientsLB";
            this.EmployedPatientsLB.Size = new System.Drawing.Size(467, 104);
            this.EmployedPatientsLB.TabIndex = 58;
            this.EmployedPatientsLB.OnRequestNewPreview += new eDex.Controls.RequestNewPreview(this.Call_OnRequestNewPreview);
            // 
            // EmployerInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.linkedInsuranceLB);
            this.Controls.Add(this.CustomNotes);
            this.Controls.Add(this.AddressLB);
            this.Controls.Add(this.EmployedPatientsLB);
            this.Controls.Add(this.phoneNumbersLB);
            this.Controls.Add(this.EmployerName);
            this.Controls.Add(this.EmployerImageBox);
            this.Name = "EmployerInfoControl";
            this.Size = new System.Drawing.Size(482, 638);
            ((System.ComponentModel.ISupportInitialize)(this.EmployerImageBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ImageList imgList = Common.HelperFunction.GenerateList(new System.Drawing.Size(128, 128));
        private CustomNoteControl CustomNotes;
        private System.Windows.Forms.ListBox AddressLB;
        private System.Windows.Forms.ListBox phoneNumbersLB;
        private System.Windows.Forms.Label EmployerName;
        private System.Windows.Forms.PictureBox EmployerImageBox;
        private LinkedListBox EmployedPatientsLB;
        private LinkedListBox linkedInsuranceLB;


    }
}
