namespace Pelnero.BillingStatements.Education
{
    /// <summary>
    /// Base interface for displaying the Notification dialog.
    /// </summary>
    public interface INotificationUseCase
    {
        /// <summary>
        /// Starts the Notification process.
        /// </summary>
        void Execute();

        /// <summary>
        /// Starts the Notification process, but with the option to include the checkbox.
        /// </summary>
        /// <param name="hideCheckbox">Whether to hide the possibility of not showing Notification upon closing.</param>
        void Execute(bool hideCheckbox);

        /// <summary>
        /// Hides the Notification dialog upon initial use of the software. 
        /// </summary>
        void HideWalkthrough();
    }
}
