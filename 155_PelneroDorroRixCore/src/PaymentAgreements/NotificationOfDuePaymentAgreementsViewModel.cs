/*
 * View model for the due agreements notification window. DoNotShowAgainToday has no field of its
 * own; it reads and writes the inverse of the dao's ShowNotificationToday, so ticking it turns off
 * today's notification. ProcessCommand launches PaymentAgreementManager.exe and then closes the
 * view, while CloseCommand only closes it.
 */
using Brivino.Gui.Mvvm;
using Rallato.Shared.Nondb;
using System.Windows.Input;

namespace Pelnero.DorroRix.Core.PaymentAgreements {
    public class NotificationOfDuePaymentAgreementsViewModel : BaseViewModel {
        private readonly IShowPaymentAgreementNotificationDao notificationDao;

        public NotificationOfDuePaymentAgreementsViewModel(IInvoker view, IShowPaymentAgreementNotificationDao notificationDao) : base(view) {
            this.notificationDao = notificationDao;
        }

        public string Title { get; set; }
        public string Notification { get; set; }

        public bool DoNotShowAgainToday {
            get {
                return !this.notificationDao.ShowNotificationToday;
            }
            set {
                this.notificationDao.ShowNotificationToday = !value;
                NotifyPropertyChanged("DoNotShowAgainToday");
            }
        }

        private ICommand closeCommand;
        public ICommand CloseCommand {
            get {
                // The command is created on first read and the same instance is returned
                // afterwards.
                return closeCommand ?? (closeCommand = CommandFactory.Make<IClosable>(Close));
            }
        }
        private static void Close(IClosable view) {
            view.CloseView();
        }

        private ICommand processCommand;
        public ICommand ProcessCommand {
            get {
                return processCommand ?? (processCommand = CommandFactory.Make<IClosable>(Process));
            }
        }
        private void Process(IClosable view) {
            // The launch is made with an empty argument string, and the view closes after the
            // launch call returns.
            RallatoLauncherFuncs.LaunchPelneroApp("PaymentAgreementManager.exe", "");
            view.CloseView();
        }
    }
}
