namespace Pelnero.BillingStatements.Education
{
    /// <summary>
    /// Interface for NotificationController.
    /// </summary>
    public interface INotificationController
    {
        /// <summary>
        /// Starts the Notification process.
        /// </summary>
        void Execute();

        /// <summary>
        /// Launches the Notification process, but hides the "Do Not Show" checkbox.
        /// </summary>
        /// <param name="alwaysShow">Whether to launch Notification Dialog.</param>
        void Execute(bool alwaysShow);

        /// <summary>
        /// Stores the user setting so the Notification is no longer shown.
        /// </summary>
        void HideWalkthrough();
    }
}
