/*
 * Shows the failed-task toast only when the recorded last-shown date is before today and a task
 * failure is detected. It then records today, so later runs on the same day close the view
 * instead. Execute returns true in every case, and any exception is written to the console.
 */
using System;
using Rallato.Common.Forms;
using Rallato.RTask.Engine.Data;
using Rallato.RTask.Engine.Factories;
using Rallato.RTask.Engine.ViewModels;
using Brivino.Core;

namespace Rallato.RTask.Engine.Controllers {
    public class ToastMessageController {
        private IViewWpf<IToastVM> View;
        private IRecurringToastBroker Broker;

        public ToastMessageController(IViewWpf<IToastVM> view) {
            View = view;
        }

        public static IFactory<ToastMessageController> Factory { get; set; } = new ToastMessageControllerFactory();

        protected virtual IRecurringToastBroker BuildToastBroker() => new RecurringToastBroker();

        public bool? Execute() {
            Load();
            return true;
        }

        private void Load() {
            try {
                ExecuteToastMessage();
            }
            catch (Exception e) {
                Console.WriteLine($"Failed to load Failed Task toast message:\r\n\r\n" +
                    $"{e.Message}\r\n" +
                    $"{e.InnerException?.Message}");
            }
        }

        private bool IsLastShownDatePriorToToday() {
            var shownLast = Broker.GetLastShownDate();
            return shownLast < DateTime.Today;
        }

        /// <summary>
        /// The broker must be built before the date check, which reads from it. The close branch
        /// needs a view that also implements ICloseableView; otherwise the cast throws and Load
        /// logs the exception.
        /// </summary>
        private void ExecuteToastMessage() {
            Broker = BuildToastBroker();
            if (IsLastShownDatePriorToToday() && Broker.IsTaskFailureDetected) {
                View.Display();
                Broker.SetLastShownDate(DateTime.Today);
            } else {
                ((ICloseableView)View).Close();
            }
        }
    }
}
