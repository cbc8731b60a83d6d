/*
 * A settable data object describing a notification: its type, count, message, display flag,
 * transaction id, machine name and sender broker address. Type defaults to "General Message",
 * count to 0 and the display flag to true.
 */
using System;

namespace BRIVINO.eServices.DigitalHighway.Commands.Model
{
    public class ShowNotificationParameters
    {
        #region Fields

        private string type = "General Message";
        private int count = 0;
        private string message = string.Empty;
        /// <summary>
        /// Notifications are on by default, so a caller must set this to false to suppress them.
        /// </summary>
        private bool showNotifications = true;
        private string transactionId = string.Empty;
        /// <summary>
        /// This field has no initializer, so MachineName is null until it is set, while the other
        /// strings start empty.
        /// </summary>
        private string machineName;
        private string senderBrokerAddress = string.Empty;

        #endregion Fields

        public string SenderBrokerAddress
        {
            get { return senderBrokerAddress; }
            set { senderBrokerAddress = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        public bool ShowNotifications
        {
            get { return showNotifications; }
            set { showNotifications = value; }
        }

        public string TransactionId
        {
            get { return transactionId; }
            set { transactionId = value; }
        }

        public string MachineName { get => machineName; set => machineName = value; }
    }
}
