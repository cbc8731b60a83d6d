/*
 * Backs the dialog for texting a payment request. The phone numbers shown for the selected person
 * live in a PatientPhones record that changing the selection swaps out. The number to text is
 * normalized by PhoneNumberFormatter as it is set. Changing the payment amount refreshes the
 * over-balance warning and the send button state. The send command calls
 * SendPaymentRequestService, hands the response to ShowSendPaymentRequestResultService and closes
 * the dialog. Setters raise change notifications only for real changes.
 */
using Pelnero.Common.Entities;
using Rallato.Common;
using Rallato.Common.Helpers;
using Rallato.RequestToPay.DataAccess;
using Rallato.RequestToPay.Entities;
using Brivino.Gui.Mvvm;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Rallato.RequestToPay
{
    public class SendPaymentRequestByTextViewModel : BaseViewModel
    {
        /// <summary>
        /// Null after the parameterless constructor and after selecting an id that FamilyList
        /// lacks. Getters use ?. and return null then, but the setters require it to be non-null.
        /// </summary>
        private PatientPhones _phones;

        public SendPaymentRequestByTextViewModel(IInvoker invoker, ICommandFactory commandFactory)
            : base(invoker)
        {
            _phones = new PatientPhones();

            CommandFactory = commandFactory;
        }
        public SendPaymentRequestByTextViewModel()
            : base(null)
        {}

        public string GuarantorName { get; set; }

        public decimal GuarantorFamilyPortion { get; set; }
        /// <summary>
        /// Writes go into _phones, so the presenter's initial values sit in the record created by
        /// the constructor until a selection replaces it.
        /// </summary>
        public string MobilePhoneNumber { get => _phones?.MobilePhoneNumber;
            set=>  _phones.MobilePhoneNumber = value;
        }

        public string HomePhoneNumber { get => _phones?.HomePhoneNumber;
            set => _phones.HomePhoneNumber = value;
        }

        public string WorkPhoneNumber { get => _phones?.WorkPhoneNumber;
            set => _phones.WorkPhoneNumber = value;
        }

        public string OtherPhoneNumber { get => _phones?.OtherPhoneNumber;
            set => _phones.OtherPhoneNumber = value;
        }

        private string _phoneNumberToSendTextTo = string.Empty;
        public string PhoneNumberToSendTextTo
        {
            get { return _phoneNumberToSendTextTo; }
            set
            {
                if (value != _phoneNumberToSendTextTo)
                {
                    SetPhoneNumberToSendTextTo(value);
                }
            }
        }

        /// <summary>
        /// Formats the number when the formatter accepts it; otherwise stores the text as typed.
        /// </summary>
        private void SetPhoneNumberToSendTextTo(string phoneNumber)
        {
            string pn = phoneNumber;

            if (PhoneNumberFormatter.CanPhoneNumberStringBeFormatted(phoneNumber))
            {
                pn = PhoneNumberFormatter.FormatPhoneNumber(phoneNumber);
            }

            _phoneNumberToSendTextTo = pn;

            // An unchanged value is already shown by the binding that set it, so only a
            // reformatted value is pushed back to the view.
            if (phoneNumber != pn)
            {
                NotifyPropertyChanged(nameof(PhoneNumberToSendTextTo));
            }
        }

        private ICommand _showOtherNumbersCommand;
        public ICommand ShowOtherNumbersCommand
        {
            get
            {
                return _showOtherNumbersCommand ?? (_showOtherNumbersCommand = CommandFactory.Make(ShowOtherNumbers));
            }
        }

        /// <summary>
        /// Each run of the command flips the grid between shown and hidden.
        /// </summary>
        private void ShowOtherNumbers()
        {
            ShowOtherNumbersGrid = !ShowOtherNumbersGrid;
        }

        private bool _showOtherNumbersGrid;
        public bool ShowOtherNumbersGrid
        {
            get { return _showOtherNumbersGrid; }
            set 
            {
                if(value != _showOtherNumbersGrid)
                {
                    _showOtherNumbersGrid = value;
                    NotifyPropertyChanged(nameof(ShowOtherNumbersGrid));
                    NotifyPropertyChanged(nameof(RowHeight));
                }
            }
        }
        /// <summary>
        /// Height of the row holding the other-numbers grid: 140 when shown, 0 when collapsed.
        /// ShowOtherNumbersGrid's setter notifies it.
        /// </summary>
        public int RowHeight => ShowOtherNumbersGrid ? 140 : 0;

        /// <summary>
        /// For example, a family portion of 115 gives true for an amount of 120 and false for
        /// exactly 115.
        /// </summary>
        public bool ShowPaymentAmountExceededFamilyPortion
            =>  PaymentAmount > GuarantorFamilyPortion;

        /// <summary>
        /// Set once by the presenter to the family portion; it raises no change notification.
        /// </summary>
        public decimal InitialPaymentAmount { get; set; }

        private decimal _paymentAmount;

        public decimal PaymentAmount
        {
            get { return _paymentAmount; }
            set
            {
                if(value != _paymentAmount)
                {
                    _paymentAmount = value;

                    // Both derived properties below read PaymentAmount, so they are notified with
                    // it.
                    NotifyPropertyChanged(nameof(PaymentAmount));
                    NotifyPropertyChanged(nameof(ShowPaymentAmountExceededFamilyPortion));
                    NotifyPropertyChanged(nameof(SendButtonIsEnabled));
                }
            }
        }

        /// <summary>
        /// A zero or negative amount disables sending.
        /// </summary>
        public bool SendButtonIsEnabled => PaymentAmount > 0;

        private int _selectedPatientId;
        public int SelectedPatientId
        {
            get
            {
                return _selectedPatientId;
            }
            set
            {
                if(value != _selectedPatientId)
                {
                    _selectedPatientId = value;
                    // FamilyList must be assigned before the selection changes. An id with no
                    // match leaves _phones null, and the placeholder entry's id selects a record
                    // with no numbers.
                    _phones = FamilyList.FirstOrDefault(p=>p.Id == _selectedPatientId); 
                    // Clears the number to text, since it may belong to the previous person. The
                    // explicit notification below refreshes the view even when the field was
                    // already empty.
                    PhoneNumberToSendTextTo = string.Empty;
                    NotifyPropertyChanged(nameof(SelectedPatientId));
                    NotifyPropertyChanged(nameof(MobilePhoneNumber));
                    NotifyPropertyChanged(nameof(HomePhoneNumber));
                    NotifyPropertyChanged(nameof(WorkPhoneNumber));
                    NotifyPropertyChanged(nameof(OtherPhoneNumber));
                    NotifyPropertyChanged(nameof(PhoneNumberToSendTextTo));
                }
            }
        }

        public List<PatientPhones> FamilyList { get; set; }

        public int GuarantorId { get; set; }

        /// <summary>
        /// Uses the current culture's currency format, so 115 shows as "Amount $115.00" under
        /// en-US.
        /// </summary>
        public string PaymentAmountConfirmationAmountText
           => $"Amount {PaymentAmount:C}";


        private ICommand _sendPaymentRequestCommand;

        public ICommand SendPaymentRequestCommand
        {
            get
            {
                return _sendPaymentRequestCommand ?? (_sendPaymentRequestCommand = CommandFactory.Make<IClosable>(SendPaymentRequest));
            }
        }

        /// <summary>
        /// Sends the guarantor id and name, the amount, the number to text and DataId. It then
        /// shows the response's Response and ErrorMessage and closes the dialog, whatever the
        /// result.
        /// </summary>
        private void SendPaymentRequest(IClosable view)
        {

            var sendPaymentRequestService = SendPaymentRequestService.Factory.Make();

            var response = sendPaymentRequestService.SendRequestToPayRequest(GuarantorId, GuarantorName, PaymentAmount, PhoneNumberToSendTextTo, DataId);

            var showSendPaymentRequestResultService = ShowSendPaymentRequestResultService.Factory.Make();
            
            showSendPaymentRequestResultService.Execute(this, response.Response, response.ErrorMessage);

            view.CloseView();
        }
        public RequestToPayDataId DataId { get; set; }
    }
}
