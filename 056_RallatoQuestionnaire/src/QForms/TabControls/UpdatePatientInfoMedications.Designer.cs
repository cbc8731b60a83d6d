namespace Rallato.Questionnaire.QForms.TabControls
{
    partial class UpdatePatientInfoMedications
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
            this.tableLayoutPanelNoAutoScroll1 = new TableLayoutPanelNoAutoScroll();
            this.updatePatientInfoMedicationsControl = new UpdatePatientInfoMedicationsControl();
            this.HeaderPanel.SuspendLayout();
            this.tableLayoutPanelNoAutoScroll1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.Size = new System.Drawing.Size(237, 17);
            this.label4.Text = "Click \"Edit\" or \"Inactivate\" if needed";
            // 
            // tableLayoutPanelNoAutoScroll1
            // 
            this.tableLayoutPanelNoAutoScroll1.ColumnCount = 1;
            this.tableLayoutPanelNoAutoScroll1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 7.743658F));
            this.tableLayoutPanelNoAutoScroll1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 92.25634F));
            this.tableLayoutPanelNoAutoScroll1.Controls.Add(this.updatePatientInfoMedicationsControl, 0, 0);
            this.tableLayoutPanelNoAutoScroll1.Location = new System.Drawing.Point(3, 50);
            this.tableLayoutPanelNoAutoScroll1.Name = "tableLayoutPanelNoAutoScroll1";
            this.tableLayoutPanelNoAutoScroll1.RowCount = 1;
            this.tableLayoutPanelNoAutoScroll1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 83.98357F));
            this.tableLayoutPanelNoAutoScroll1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.01643F));
            this.tableLayoutPanelNoAutoScroll1.Size = new System.Drawing.Size(749, 487);
            this.tableLayoutPanelNoAutoScroll1.TabIndex = 2;
            // 
            // updatePatientInfoMedicationsControl
            // 
            this.updatePatientInfoMedicationsControl.Location = new System.Drawing.Point(2, 2);
            this.updatePatientInfoMedicationsControl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.updatePatientInfoMedicationsControl.Name = "updatePatientInfoMedicationsControl";
            this.updatePatientInfoMedicationsControl.patient = null;
            this.updatePatientInfoMedicationsControl.Size = new System.Drawing.Size(708, 436);
            this.updatePatientInfoMedicationsControl.TabIndex = 0;
            this.updatePatientInfoMedicationsControl.UnsavedChanges = false;
            // 
            // UpdatePatientInfoMedications
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanelNoAutoScroll1);
            this.LabelRightSubHeader = "Click \"Edit\" or \"Inactivate\" if needed";
            this.Name = "UpdatePatientInfoMedications";
            this.UndoButtonEnabled = true;
            this.UpdateButtonEnabled = true;
            this.Controls.SetChildIndex(this.tableLayoutPanelNoAutoScroll1, 0);
            this.Controls.SetChildIndex(this.HeaderPanel, 0);
            this.Controls.SetChildIndex(this.undoButton, 0);
            this.Controls.SetChildIndex(this.skipButton, 0);
            this.Controls.SetChildIndex(this.updateButton, 0);
            this.HeaderPanel.ResumeLayout(false);
            this.tableLayoutPanelNoAutoScroll1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private TableLayoutPanelNoAutoScroll tableLayoutPanelNoAutoScroll1;
        private UpdatePatientInfoMedicationsControl updatePatientInfoMedicationsControl;
    }
}
