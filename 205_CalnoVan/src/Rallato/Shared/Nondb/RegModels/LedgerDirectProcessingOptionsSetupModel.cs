/*
 * Exposes fields of a LedgerDirectProcessingOptions object as uint or int numbers. Every getter
 * and setter goes straight to that object, and WriteToReg persists it through the Update method of
 * its Persistent base.
 */
using Rallato.Persist;
using Rallato.PORep.Ledger;

namespace Rallato.Shared.Nondb.RegModels
{
    public class LedgerDirectProcessingOptionsSetupModel
    {
        public void WriteToReg()
        {
            ((Persistent)_options).Update();
        }

        /// <summary>
        /// Converts between the enum and its numeric value with no range check, so any uint is
        /// stored as given.
        /// </summary>
        public uint ML_DIRECTCLM
        {
            get { return (uint)_options.InsuranceClaimPrint; }
            set { _options.InsuranceClaimPrint = (EDirectPrintOption)value; }
        }

        public uint ML_RTPROVNOTIFY
        {
            get { return _options.NotifyRealTimePlanEnabled ? (uint)1 : 0; }
            // Only exactly 1 turns the flag on; 0, 2 or any other value turns it off. The same
            // rule holds for the other on/off properties.
            set { _options.NotifyRealTimePlanEnabled = value == 1; }
        }

        public int ClmReqAttchEnabled
        {
            get { return _options.RequiredClaimAttachmentEnabled ? 1 : 0; }
            set { _options.RequiredClaimAttachmentEnabled = value == 1; }
        }

        public uint ML_DIRECTSTMT
        {
            get { return (uint)_options.BillingStatementPrint; }
            set { _options.BillingStatementPrint = (EDirectPrintOption)value; }
        }

        public uint ML_DIRECTLDGR
        {
            get { return (uint)_options.FamilyLedger; }
            set { _options.FamilyLedger = (EDirectPrintOption)value; }
        }

        public uint ML_DIRECTWLK
        {
            get { return (uint)_options.Walkout; }
            set { _options.Walkout = (EDirectPrintOption)value; }
        }

        public int ClmAutoAttachEnabled
        {
            get { return _options.AutoClaimAttachmentEnabled ? 1 : 0; }
            set { _options.AutoClaimAttachmentEnabled = value == 1; }
        }

        /// <summary>
        /// Each instance has its own options object, and nothing is saved until WriteToReg is
        /// called.
        /// </summary>
        private readonly LedgerDirectProcessingOptions _options = new LedgerDirectProcessingOptions();
    }
}
