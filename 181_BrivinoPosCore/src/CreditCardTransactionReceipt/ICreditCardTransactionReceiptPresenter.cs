/*
 * Declares showing a transaction's results with print options and a default choice. One overload
 * takes a patient, and the other takes any named receipt entity.
 */
using System.Collections.Generic;
using Brivino.Core.Entities;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.CreditCardTransactionReceipt
{
    public interface ICreditCardTransactionReceiptPresenter
    {
        void DisplayTransactionResults(TransactionReceiptResponse response, List<PrintOptionsViewModel> printOptions, PrintReceiptOption defaultPrintReceiptOption, PatientData patient);

        void DisplayTransactionResults(TransactionReceiptResponse response, List<PrintOptionsViewModel> list, PrintReceiptOption printReceiptOption, NamedReceiptBase namedReceiptEntity);
    }
}
