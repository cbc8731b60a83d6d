using System.Windows.Forms;
using Brivino.Gui.Mvvm.WinForms;
using InsuranceCoverage.Interfaces;

namespace InsuranceCoverage.Views
{
    /// <summary>
    /// Asks for the name of a new custom deductible or maximum: the view model's text, the name box
    /// (its error text beside it), OK while the name is acceptable, and Cancel.
    /// </summary>
    public class AddNewMaximumDeductibleNameForm : BaseView<IInsertNewDefintionViewModel>
    {
        private readonly Label textLabel = new Label { Dock = DockStyle.Top, Height = 40, Padding = new Padding(6) };
        private readonly TextBox nameBox = new TextBox { Dock = DockStyle.Top };
        private readonly Label errorLabel = new Label { Dock = DockStyle.Top, Height = 24, ForeColor = System.Drawing.Color.Red, Padding = new Padding(6, 4, 0, 0) };
        private readonly Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 80 };
        private readonly Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Width = 80 };

        public AddNewMaximumDeductibleNameForm()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            Controls.Add(errorLabel);
            Controls.Add(nameBox);
            Controls.Add(textLabel);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(380, 150);
            FormClosed += (s, e) => { if (ViewModel != null) ViewModel.DialogResult = DialogResult; };
        }

        protected override void Bind()
        {
            DataBindings.Add("Text", ViewModel, "Title");
            textLabel.DataBindings.Add("Text", ViewModel, "Text");
            nameBox.DataBindings.Add("Text", ViewModel, "Name", false, DataSourceUpdateMode.OnPropertyChanged);
            errorLabel.DataBindings.Add("Text", ViewModel, "ErrorText");
            okButton.DataBindings.Add("Enabled", ViewModel, "OkEnabled");
        }
    }
}
