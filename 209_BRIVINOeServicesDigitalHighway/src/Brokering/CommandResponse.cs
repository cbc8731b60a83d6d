using System;

namespace BRIVINO.eServices.DigitalHighway.Brokering
{
    /// <summary>
    /// CommandResponse represents a standard command response structure
    /// </summary>
    public class CommandResponse
    {
        /// <summary>
        /// Defaults are empty strings and Success, so a newly created response reports success
        /// unless a caller sets otherwise.
        /// </summary>
        private string result = string.Empty;    // The result of a command execution
        private string type = string.Empty;     // The name of the command which is being executed
        private CommandResponseStatus status = CommandResponseStatus.Success; // results of a command execution
        /// <summary>
        /// Stays empty unless the caller copies the request's transaction id.
        /// </summary>
        private string transactionId = string.Empty; // The transaction id to associate this response with the request

        #region Properties 

        /// <summary>
        /// Sets or gets the name of the command
        /// </summary>
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        /// <summary>
        /// Sets or gets the command response text
        /// </summary>
        public string Result
        {
            get { return this.result; }
            set { this.result = value; }
        }

        /// <summary>
        /// Sets or gets the status of the command response
        /// </summary>
        public CommandResponseStatus Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        /// <summary>
        /// Sets or gets the transaction id
        /// </summary>
        public string TransactionId
        {
            get { return this.transactionId; }
            set { this.transactionId  = value; }
        }

        #endregion

    }
}
