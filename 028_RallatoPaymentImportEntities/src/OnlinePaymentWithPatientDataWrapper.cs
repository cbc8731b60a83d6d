/*
 * Wraps a payment-with-patient record for data binding. At construction it copies the source's
 * values into itself and adds an ImportStatus that raises PropertyChanged each time it is set.
 * Each value is copied property by property, so later assignments on the source record do not
 * reach the wrapper. Only ImportStatus notifies; the inherited properties change without raising
 * events.
 */
using Brivino.Pos.Entities;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Rallato.PaymentImport.Entities
{
    public class OnlinePaymentWithPatientDataWrapper : OnlinePaymentWithPatientData, INotifyPropertyChanged
    {
        /// <summary>
        /// This backing field lets the constructor set the starting status without raising
        /// PropertyChanged.
        /// </summary>
        private ImportStatus _importStatus;

        /// <summary>
        /// Copies each property one by one. A property added to the base classes needs its own line
        /// here to be carried over. A null paymentData throws NullReferenceException at the first
        /// read.
        /// </summary>
        public OnlinePaymentWithPatientDataWrapper(OnlinePaymentWithPatientData paymentData)
        {
            _importStatus = ImportStatus.NotImported;
            PatientLastName = paymentData.PatientLastName;
            PatientFirstName = paymentData.PatientFirstName;
            PatientMI = paymentData.PatientMI;
            AddressStreet1 = paymentData.AddressStreet1;
            AddressStreet2 = paymentData.AddressStreet2;
            AddressCity = paymentData.AddressCity;
            AddressState = paymentData.AddressState;
            AddressZip = paymentData.AddressZip;
            PhoneNumber = paymentData.PhoneNumber;
            Email = paymentData.Email;
            Id = paymentData.Id;
            PosProvider = paymentData.PosProvider;
            TransactionId = paymentData.TransactionId;
            TransactionDate = paymentData.TransactionDate;
            TransactionAmount = paymentData.TransactionAmount;
            ApprovalNumber = paymentData.ApprovalNumber;
            ReferenceNumber = paymentData.ReferenceNumber;
            CardType = paymentData.CardType;
            LastFour = paymentData.LastFour;
            RawTransactionData = paymentData.RawTransactionData;
            PatientGuid = paymentData.PatientGuid;
            PatientName = paymentData.PatientName;
            PaymentType = paymentData.PaymentType;
            QuickBillReferenceId = paymentData.QuickBillReferenceId;
            QuickBillSubmissionId = paymentData.QuickBillSubmissionId;
            SourceField = paymentData.SourceField;
            Note = paymentData.Note;
        }

        #region INotifyPropertyChanged Members  

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling member's name when none is passed. The
        /// null-conditional call means nothing happens when no handler is attached.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        public ImportStatus ImportStatus {
            get => _importStatus;
            set {
                _importStatus = value;
                // The event is raised on every set, even when the new value equals the old one.
                // The explicit name matches what CallerMemberName would supply.
                NotifyPropertyChanged("ImportStatus");
            }
        }
    }
}
