using System;
using System.Windows.Forms;
using Brivino.Gui.Mvvm.WinForms;
using InsuranceCoverage.Controls;
using InsuranceCoverage.Interfaces;

namespace InsuranceCoverage.Views
{
    /// <summary>
    /// Asks where each custom deductible and maximum of the patient's old plan goes in the new plan:
    /// the message, one migration grid for the deductibles and one for the maximums, OK and Cancel
    /// (the choice goes to the view model's DialogResult).
    /// </summary>
    public class MigrateInsurancePlanPatientsForm : BaseView<IInsurancePlanPatientMigratorViewModel>
    {
        private readonly Label messageLabel = new Label { Dock = DockStyle.Top, Height = 48, Padding = new Padding(6) };
        private readonly InsuranceMigrationControl deductiblesControl = new InsuranceMigrationControl { Dock = DockStyle.Top, Height = 160, IsDeductibles = true };
        private readonly InsuranceMigrationControl maximumsControl = new InsuranceMigrationControl { Dock = DockStyle.Top, Height = 160, IsDeductibles = false };
        private readonly Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 80 };
        private readonly Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Width = 80 };

        public MigrateInsurancePlanPatientsForm()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            Controls.Add(maximumsControl);
            Controls.Add(deductiblesControl);
            Controls.Add(messageLabel);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(560, 420);
            FormClosed += (s, e) => { if (ViewModel != null) ViewModel.DialogResult = DialogResult; };
        }

        protected override void Bind()
        {
            Text = ViewModel.Title;
            messageLabel.Text = ViewModel.Message;
            deductiblesControl.Bind(ViewModel);
            maximumsControl.Bind(ViewModel);
        }
    }
}
