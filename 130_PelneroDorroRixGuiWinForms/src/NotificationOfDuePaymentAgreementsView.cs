using System.Windows.Forms;
using Pelnero.DorroRix.Core.PaymentAgreements;
using Brivino.Pos.Gui.WinForms;

namespace Pelnero.DorroRix.Gui.WinForms
{
    /// <summary>
    /// The due payment agreements alert: the count, "Do not show again today", Process (opens the
    /// Payment Agreement Manager) and Close.
    /// </summary>
    public class NotificationOfDuePaymentAgreementsView : PosBaseView<NotificationOfDuePaymentAgreementsViewModel>, INotificationOfDuePaymentAgreementsView
    {
        private readonly Label labelNotification = new Label { Left = 12, Top = 14, Width = 300, Height = 30 };
        private readonly CheckBox checkBoxDoNotShow = new CheckBox { Text = "Do not show again today", Left = 12, Top = 50, Width = 200 };
        private readonly Button buttonProcess = new Button { Text = "Process", Left = 156, Top = 82 };
        private readonly Button buttonClose = new Button { Text = "Close", Left = 237, Top = 82 };

        public NotificationOfDuePaymentAgreementsView()
        {
            ClientSize = new System.Drawing.Size(324, 118);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Controls.AddRange(new Control[] { labelNotification, checkBoxDoNotShow, buttonProcess, buttonClose });
            buttonProcess.Click += (s, e) => ViewModel.ProcessCommand.Execute(this);
            buttonClose.Click += (s, e) => ViewModel.CloseCommand.Execute(this);
        }

        protected override void Bind()
        {
            Text = ViewModel.Title;
            labelNotification.Text = ViewModel.Notification;
            CreateBinding(checkBoxDoNotShow.DataBindings, "Checked", ViewModel, "DoNotShowAgainToday", true, DataSourceUpdateMode.OnPropertyChanged);
        }
    }
}
