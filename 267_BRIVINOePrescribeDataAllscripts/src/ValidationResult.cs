namespace BRIVINO.ePrescribe.Data.Allscripts
{
    /// <summary>
    /// This holds a pass or fail flag and a message. The same message text is kept for both valid
    /// and invalid outcomes.
    /// </summary>
    public class ValidationResult
    {
        public bool IsValid { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Validates a string value
        /// </summary>
        /// <param name="tempIsValid">Is the content of the value valid</param>
        /// <param name="tempMessage">The message to give the invalid text box.</param>
        public ValidationResult(bool tempIsValid, string tempMessage)
        {
            // Both values are stored as given. The message is not checked for null or empty.
            IsValid = tempIsValid;
            Message = tempMessage;
        }
    }
}
