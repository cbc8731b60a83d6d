using System;
using System.Text;

namespace Rallato.AccountAPI
{
    /// <summary>
    /// Exception used when the api catches exception during interaction with db.
    /// </summary>
    public class LedgerTransactionException : Exception
    {
        /// <summary>
        /// Friendly message to be displayed
        /// </summary>
        readonly string _message;

        /// <summary>
        /// Creates new instance of LedgerTransactionException.
        /// </summary>
        /// <param name="message">The message to send to user </param>
        public LedgerTransactionException(string message)
        {
            // The friendly text always says no changes were applied and puts the caller's message
            // on its own line after that.
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("Unexpected exception occurred");            
            builder.AppendLine("No changes were applied.");
            builder.AppendLine(message);
            _message = builder.ToString();
        }

        /// <summary>
        /// Creates new instance of LedgerTransactionException.
        /// </summary>
        /// <param name="action">Transaction action type</param>
        public LedgerTransactionException(Common.Finance.FinanceAction action) : this(action, String.Empty)
        {
        }

        /// <summary>
        /// Creates new instance of LedgerTransactionException.
        /// </summary>
        /// <param name="action">Transaction action type</param>
        /// <param name="message">The message to send to user </param>
        public LedgerTransactionException(Common.Finance.FinanceAction action, string message)
        {
            StringBuilder builder = new StringBuilder();
            // The upper-cased action name tells the user which kind of transaction failed.
            // Environment.NewLine ends the line the same way AppendLine would.
            builder.AppendFormat("Unexpected exception occurred on {0} transaction{1}", action.ToString().ToUpper(), Environment.NewLine);
            builder.AppendLine("No changes were applied.");
            // With the action-only constructor the message is empty, so the text just ends with an
            // extra blank line.
            builder.AppendLine(message);
            _message = builder.ToString();
        }

        /// <summary>
        /// Gets message to be displayed
        /// </summary>
        public override string Message
        {
            // Returns the friendly text instead of the base Exception message. Callers showing
            // Message to the user get this text.
            get
            {
                return _message;
            }
        }
    }
}
