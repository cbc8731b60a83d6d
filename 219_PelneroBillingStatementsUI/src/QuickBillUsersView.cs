using System.Drawing;
using System.Windows.Forms;
using Brivino.Gui.Mvvm.WinForms;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.QuickBillUser;

namespace Pelnero.BillingStatements.UI
{
    /// <summary>
    /// The pick of the QuickBill account to send with (026's QuickBillUsersPresenter): the accounts, the
    /// account state's warning, OK, Cancel and the account settings button.
    /// </summary>
    public class QuickBillUsersView : BaseView<QuickBillUsersViewModel>, IQuickBillUsersView
    {
        private readonly ListBox listUsers = new ListBox { Dock = DockStyle.Fill, DisplayMember = nameof(QuickBillUserInfo.Name), ValueMember = nameof(QuickBillUserInfo.Id) };
        private readonly Label labelWarning = new Label { Dock = DockStyle.Top, Height = 36, ForeColor = Color.DarkRed };
        private readonly Button buttonOk = new Button { Text = "OK" };

        public QuickBillUsersView()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 260);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttonSettings = new Button { Text = "Account Settings", Width = 120 };
            buttonOk.Click += (s, e) => ViewModel.OkCommand.Execute(this);
            buttonCancel.Click += (s, e) => ViewModel.CancelCommand.Execute(null);
            buttonSettings.Click += (s, e) => { ViewModel.ManageAccountsCommand.Execute(null); Bind(); };
            listUsers.SelectedIndexChanged += (s, e) =>
            {
                if (listUsers.SelectedItem is QuickBillUserInfo user)
                    ViewModel.SelectedUserId = user.Id;
            };
            buttons.Controls.Add(buttonCancel);
            buttons.Controls.Add(buttonOk);
            buttons.Controls.Add(buttonSettings);
            Controls.Add(listUsers);
            Controls.Add(labelWarning);
            Controls.Add(buttons);
            CancelButton = buttonCancel;
        }

        protected override void Bind()
        {
            Text = ViewModel.Title;
            listUsers.DataSource = ViewModel.UserIdsAndNames;
            labelWarning.Text = ViewModel.ShowErrorLabel || ViewModel.ShowWarningLabel ? ViewModel.WarningText : string.Empty;
            buttonOk.Enabled = ViewModel.OkButtonEnabled;
        }
    }
}
