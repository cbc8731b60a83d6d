using System.Threading.Tasks;
using Brivino.Core;

namespace Pelnero.BillingStatements.Education
{
    /// <summary>
    /// Class that controls the use of the Notification feature.
    /// </summary>
    public class NotificationController : INotificationController
    {
        private readonly INotificationUseCase notificationUseCase;

        /// <summary>
        /// Factory for creating the notification controller.
        /// </summary>
        public static IFactory<INotificationController> Factory { get; set; }

        /// <summary>
        /// Constructor that receives dependencies injected.
        /// </summary>
        /// <param name="notificationUseCase">The use case for the application.</param>
        public NotificationController(INotificationUseCase notificationUseCase)
        {
            this.notificationUseCase = notificationUseCase;
        }

        /// <summary>
        /// Starts the Notification process when run. This only happens once (until a Notification change is made)
        /// and then is disabled via a user setting to not display in the future.
        /// </summary>
        public void Execute()
        {
            // Runs the use case on a thread-pool task, so this call returns at once and any
            // exception thrown by the use case stays inside the task and is not seen by the
            // caller.
            Task.Factory.StartNew(() => notificationUseCase.Execute());
        }

        /// <summary>
        /// Displays the Notification process, but with the "Do Not Show" checkbox hidden.
        /// </summary>
        /// <param name="alwaysShow">Whether to show the Notification always.</param>
        public void Execute(bool alwaysShow)
        {
            // The flag is passed through as hideCheckbox, so true shows the dialog even when the
            // user setting says not to, and hides the "Do not show again" checkbox.
            Task.Factory.StartNew(() => notificationUseCase.Execute(alwaysShow));
        }

        /// <summary>
        /// Stores the user setting so the Notification is no longer shown.
        /// </summary>
        public void HideWalkthrough()
        {
            // Runs on the calling thread, unlike Execute, so the setting is written before this
            // call returns.
            notificationUseCase.HideWalkthrough();
        }
    }
}
