/*
 * Holds the values loaded for the settings dialog and edited through SettingsViewModel, which
 * writes straight into this object. The same instance is later validated and saved.
 */
using System.Collections.Generic;
using System.Drawing;
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public class SettingsModel
    {
        public HashSet<ComPort> AvailableComPorts { get; set; }
        public IEnumerable<string> AvailablePrinters { get; set; }
        public string ReceiptPrinter { get; set; }
        public bool PrintCustomReceiptFooter { get; set; }
        public string CustomReceiptFooter { get; set; }
        public List<PrintOptionsViewModel> PrintReceiptOptions { get; set; }
        public PrintReceiptOption SelectedPrintReceiptOption { get; set; }
        /// <summary>
        /// SaveSettingsUseCase stores the ids of the entries whose DorroRixPayment flag is set as
        /// the global PaymentTypeIDs.
        /// </summary>
        public List<IPaymentType> PaymentTypes { get; set; }
        public bool SignTransaction { get; set; }
        /// <summary>
        /// SettingsViewModel treats -1 as no selection and fails validation on it.
        /// </summary>
        public short PaymentAgreementPaymentType { get; set; }
        public Image ButtonImage { get; set; }

        public IDataId DataId { get; set; }
    }
}
