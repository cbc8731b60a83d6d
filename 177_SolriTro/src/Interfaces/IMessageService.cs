namespace SolriTro.Interfaces
{
    /// <summary>
    /// Message service interface
    /// </summary>
    public interface IMessageService
    {        
        /// <summary>
        /// Shows error message
        /// </summary>
        /// <param name="error">Error test</param>
        void ShowError(string error);

        /// <summary>
        /// Shows a warning message
        /// </summary>
        /// <param name="messageText">message text to display</param>
        /// <param name="caption">caption of the message box</param>
        void ShowWarning(string messageText, string caption);

        /// <summary>
        /// Shows a Yes/No message box asking a retry question
        /// </summary>
        /// <param name="messageText">message text to display</param>
        bool AskRetry(string messageText);
    }
}
