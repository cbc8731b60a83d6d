/*
 * Adapts a USMoneris Receipt to named string properties by forwarding each getter to the wrapped
 * receipt's matching Get method. Nothing is cached, so every read calls into the receipt again and
 * reflects that object's state at that moment. Only twelve of the properties belong to
 * IMonerisGatewayReceipt; the rest are reachable only through the concrete type. The gateway
 * service wraps the result of HttpsPostRequest.GetReceipt in one of these and hands it on as the
 * interface.
 */
using USMoneris;

namespace Brivino.Pos.Moneris.Terminals.MonerisGateway
{
    /// <summary>
    /// Holds no logic of its own beyond forwarding, and exposes getters only, so values change only
    /// through the wrapped receipt.
    /// </summary>
    public class MonerisGatewayReceipt : IMonerisGatewayReceipt
    {
        /// <summary>
        /// Assigned once in the constructor and never replaced, so an instance always reads from
        /// the same receipt object.
        /// </summary>
        private readonly Receipt receipt;

        public MonerisGatewayReceipt(Receipt receipt)
        {
            this.receipt = receipt;
        }

        /// <summary>
        /// AuthCode, CardType, Iso, Message, ReceiptId, ReferenceNum, ResponseCode, TransAmount,
        /// TransDate, TransTime, TransType and TxnNumber satisfy the interface; every other
        /// property in this class is extra to it.
        /// </summary>
        public string AuthCode
        {
            get { return receipt.GetAuthCode(); }
        }

        /// <summary>
        /// Extra to the interface: the AVS, CVD, CAVV and card-level result codes are visible only
        /// to code holding the concrete type.
        /// </summary>
        public string AvsResultCode
        {
            get { return receipt.GetAvsResultCode(); }
        }

        public string BankTotals
        {
            get { return receipt.GetBankTotals(); }
        }

        public string CardLevelResult
        {
            get { return receipt.GetCardLevelResult(); }
        }

        public string CardType
        {
            get { return receipt.GetCardType(); }
        }

        public string CavvResultCode
        {
            get { return receipt.GetCavvResultCode(); }
        }

        public string Complete
        {
            get { return receipt.GetComplete(); }
        }

        public string CorporateCard
        {
            get { return receipt.GetCorporateCard(); }
        }

        public string CvdResultCode
        {
            get { return receipt.GetCvdResultCode(); }
        }

        /// <summary>
        /// DataKey gives a single string, while DataKeys below returns the array from GetDataKeys
        /// unchanged.
        /// </summary>
        public string DataKey
        {
            get { return receipt.GetDataKey(); }
        }

        public string[] DataKeys
        {
            get { return receipt.GetDataKeys(); }
        }

        /// <summary>
        /// Exposed as Iso although the source getter is GetISO; the service logs it under this
        /// property name.
        /// </summary>
        public string Iso
        {
            get { return receipt.GetISO(); }
        }

        public string MaskedPan
        {
            get { return receipt.GetMaskedPan(); }
        }

        public string Message
        {
            get { return receipt.GetMessage(); }
        }

        public string NextRecurDate
        {
            get { return receipt.GetNextRecurDate(); }
        }

        public string PaymentType
        {
            get { return receipt.GetPaymentType(); }
        }

        public string ReceiptId
        {
            get { return receipt.GetReceiptId(); }
        }

        public string RecurEndDate
        {
            get { return receipt.GetRecurEndDate(); }
        }

        public string RecurSuccess
        {
            get { return receipt.GetRecurSuccess(); }
        }

        public string RecurUpdateSuccess
        {
            get { return receipt.GetRecurUpdateSuccess(); }
        }

        public string ReferenceNum
        {
            get { return receipt.GetReferenceNum(); }
        }

        /// <summary>
        /// The ResData properties forward the receipt's ResData getters one for one; none is on the
        /// interface, so callers must hold the concrete type to read them.
        /// </summary>
        public string ResDataAccountNum
        {
            get { return receipt.GetResDataAccountNum(); }
        }

        public string ResDataAccountType
        {
            get { return receipt.GetResDataAccountType(); }
        }

        public string ResDataAvsStreetName
        {
            get { return receipt.GetResDataAvsStreetName(); }
        }

        public string ResDataAvsStreetNumber
        {
            get { return receipt.GetResDataAvsStreetNumber(); }
        }

        public string ResDataAvsZipcode
        {
            get { return receipt.GetResDataAvsZipcode(); }
        }

        public string ResDataCheckNum
        {
            get { return receipt.GetResDataCheckNum(); }
        }

        public string ResDataCryptType
        {
            get { return receipt.GetResDataCryptType(); }
        }

        public string ResDataCustAddress1
        {
            get { return receipt.GetResDataCustAddress1(); }
        }

        public string ResDataCustAddress2
        {
            get { return receipt.GetResDataCustAddress2(); }
        }

        public string ResDataCustCity
        {
            get { return receipt.GetResDataCustCity(); }
        }

        public string ResDataCustFirstName
        {
            get { return receipt.GetResDataCustFirstName(); }
        }

        public string ResDataCustId
        {
            get { return receipt.GetResDataCustId(); }
        }

        public string ResDataCustLastName
        {
            get { return receipt.GetResDataCustLastName(); }
        }

        public string ResDataCustState
        {
            get { return receipt.GetResDataCustState(); }
        }

        public string ResDataCustZip
        {
            get { return receipt.GetResDataCustZip(); }
        }

        public string ResDataDataKey
        {
            get { return receipt.GetResDataDataKey(); }
        }

        public string ResDataEmail
        {
            get { return receipt.GetResDataEmail(); }
        }

        public string ResDataExpdate
        {
            get { return receipt.GetResDataExpdate(); }
        }

        public string ResDataMaskedAccountNum
        {
            get { return receipt.GetResDataMaskedAccountNum(); }
        }

        public string ResDataMaskedPan
        {
            get { return receipt.GetResDataMaskedPan(); }
        }

        public string ResDataNote
        {
            get { return receipt.GetResDataNote(); }
        }

        public string ResDataPAccountNumber
        {
            get { return receipt.GetResDataPAccountNumber(); }
        }

        public string ResDataPan
        {
            get { return receipt.GetResDataPan(); }
        }

        public string ResDataPhone
        {
            get { return receipt.GetResDataPhone(); }
        }

        public string ResDataPresentationType
        {
            get { return receipt.GetResDataPresentationType(); }
        }

        public string ResDataRoutingNum
        {
            get { return receipt.GetResDataRoutingNum(); }
        }

        public string ResDataSec
        {
            get { return receipt.GetResDataSec(); }
        }

        /// <summary>
        /// Returned as the receipt's string, with no parsing; any numeric reading is left to
        /// whoever consumes it.
        /// </summary>
        public string ResponseCode
        {
            get { return receipt.GetResponseCode(); }
        }

        public string ResSuccess
        {
            get { return receipt.GetResSuccess(); }
        }

        public string StatusCode
        {
            get { return receipt.GetStatusCode(); }
        }

        public string StatusMessage
        {
            get { return receipt.GetStatusMessage(); }
        }

        /// <summary>
        /// Like DataKeys, returns the receipt's array result unchanged rather than a single value.
        /// </summary>
        public string[] TerminalIDs
        {
            get { return receipt.GetTerminalIDs(); }
        }

        public string Ticket
        {
            get { return receipt.GetTicket(); }
        }

        public string TimedOut
        {
            get { return receipt.GetTimedOut(); }
        }

        /// <summary>
        /// Kept as a string, so the amount stays in the receipt's own text form when the service
        /// logs it.
        /// </summary>
        public string TransAmount
        {
            get { return receipt.GetTransAmount(); }
        }

        public string TransDate
        {
            get { return receipt.GetTransDate(); }
        }

        public string TransTime
        {
            get { return receipt.GetTransTime(); }
        }

        public string TransType
        {
            get { return receipt.GetTransType(); }
        }

        public string TxnNumber
        {
            get { return receipt.GetTxnNumber(); }
        }
    }
}
