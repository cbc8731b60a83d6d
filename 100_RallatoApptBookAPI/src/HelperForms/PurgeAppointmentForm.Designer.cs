namespace Rallato.ApptBook.API.HelperForms
{
    partial class PurgeAppointmentForm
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
            this._datedLable = new System.Windows.Forms.Label();
            this._descriptionLable = new System.Windows.Forms.Label();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._relativeDateControl = new Rallato.Controls.Core.DateRecurrance.RelativeDateControl();
            this.SuspendLayout();
            // 
            // _datedLable
            // 
            this._datedLable.AutoSize = true;
            this._datedLable.Location = new System.Drawing.Point(13, 12);
            this._datedLable.Name = "_datedLable";
            this._datedLable.Size = new System.Drawing.Size(138, 13);
            this._datedLable.TabIndex = 1;
            this._datedLable.Text = "&Purge Appointments dated: ";
            // 
            // _descriptionLable
            // 
            this._descriptionLable.Location = new System.Drawing.Point(12, 43);
            this._descriptionLable.Name = "_descriptionLable";
            this._descriptionLable.Size = new System.Drawing.Size(365, 55);
            this._descriptionLable.TabIndex = 2;
            this._descriptionLable.Text = "Purging appointments will permanently delete appointments scheduled for a date prior to the above Date. Purged appointments will be recorded in the Office Journal.\r\n";
            // 
            // _okButton
            // 
            this._okButton.Location = new System.Drawing.Point(224, 102);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 3;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Location = new System.Drawing.Point(305, 102);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 4;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _relativeDateControl
            // 
            this._relativeDateControl.Location = new System.Drawing.Point(156, 9);
            this._relativeDateControl.MaxUnitValue = 100;
            this._relativeDateControl.Name = "_relativeDateControl";
            this._relativeDateControl.RelativeDateOffset = Rallato.Common.RecurringTasks.ERelativeDateOffset.Years;
            this._relativeDateControl.Size = new System.Drawing.Size(140, 22);
            this._relativeDateControl.TabIndex = 0;
            this._relativeDateControl.UnitValue = 2;
            // 
            // PurgeAppointmentForm
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(388, 131);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._descriptionLable);
            this.Controls.Add(this._datedLable);
            this.Controls.Add(this._relativeDateControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PurgeAppointmentForm";
            this.Text = "Purge Appointment";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Rallato.Controls.Core.DateRecurrance.RelativeDateControl _relativeDateControl;
        private System.Windows.Forms.Label _datedLable;
        private System.Windows.Forms.Label _descriptionLable;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
    }
}
