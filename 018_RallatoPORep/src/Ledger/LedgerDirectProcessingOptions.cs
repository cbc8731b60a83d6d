/*
 * Holds the ledger's direct-processing switches and print choices, read from the LEDGER options
 * section when an instance is constructed and written back by Update. Switches are stored as 1 or
 * 0, and print options as the integer value of EDirectPrintOption. Insert reuses Update, and
 * Delete returns false without touching the options.
 */
using Rallato.Common;
using Rallato.PORep.Misc;
using Rallato.Persist.Common;
using System;

namespace Rallato.PORep.Ledger
{
    public class LedgerDirectProcessingOptions : Persist.Persistent
    {
        private const string SECTION_KEY = "LEDGER";
        private const string DIRECTCLAIM_SUBKEY = "ML_DIRECTCLM";
        private const string RTPROVNOTIFY_SUBKEY = "ML_RTPROVNOTIFY";
        private const string CLAIMREQUIREDATTACH_SUBKEY = "ClmReqAttchEnabled";
        private const string DIRECTSTATEMENT_SUBKEY = "ML_DIRECTSTMT";
        private const string DIRECTLEDGER_SUBKEY = "ML_DIRECTLDGR";
        private const string DIRECTWALKOUT_SUBKEY = "ML_DIRECTWLK";
        private const string AUTOCLMATTACHENABLE_SUBKEY = "AutoClaimAttachEnabled";

        public LedgerDirectProcessingOptions()
        {
            // A switch counts as on only when its stored value equals 1.
            NotifyRealTimePlanEnabled = OptionsRecord.GetOptionsValue(SECTION_KEY, RTPROVNOTIFY_SUBKEY, 1) == 1;
            RequiredClaimAttachmentEnabled = OptionsRecord.GetOptionsValue(SECTION_KEY, CLAIMREQUIREDATTACH_SUBKEY, 1) == 1;
            //BR: we dont follow switches, as per PCONDEV-1051
            if (BussinessRegionGetter.BusinessRuleRegion == Common.EBusinessRuleRegion.Canada)
            {
                // In the Canada business region automatic attachment is forced off whatever the
                // stored switch says, so a later Update writes 0 for it.
                AutoClaimAttachmentEnabled = false;
            }
            else //202101 PCONDEV-1051
            {
                // Elsewhere automatic attachment needs both the required-attachment switch and its
                // own switch at 1, so turning off required attachments turns it off too.
                AutoClaimAttachmentEnabled = RequiredClaimAttachmentEnabled && OptionsRecord.GetOptionsValue(SECTION_KEY, AUTOCLMATTACHENABLE_SUBKEY, 1) == 1;
            }
            // Print options are cast straight from the stored integer, so a number with no
            // matching EDirectPrintOption member is kept as an unnamed enum value.
            InsuranceClaimPrint = (EDirectPrintOption)OptionsRecord.GetOptionsValue(SECTION_KEY, DIRECTCLAIM_SUBKEY, 0);
            BillingStatementPrint = (EDirectPrintOption)OptionsRecord.GetOptionsValue(SECTION_KEY, DIRECTSTATEMENT_SUBKEY, 0);
            FamilyLedger = (EDirectPrintOption)OptionsRecord.GetOptionsValue(SECTION_KEY, DIRECTLEDGER_SUBKEY, 0);
            Walkout = (EDirectPrintOption)OptionsRecord.GetOptionsValue(SECTION_KEY, DIRECTWALKOUT_SUBKEY, 0);
        }

        public Boolean NotifyRealTimePlanEnabled { get; set; }

        public Boolean RequiredClaimAttachmentEnabled { get; set; }

        public Boolean AutoClaimAttachmentEnabled { get; set; }

        public EDirectPrintOption InsuranceClaimPrint { get; set; }

        public EDirectPrintOption BillingStatementPrint { get; set; }

        public EDirectPrintOption FamilyLedger { get; set; }

        public EDirectPrintOption Walkout { get; set; }


        /// <summary>
        /// Writes all seven options back. It returns false when a write throws, and the
        /// exception is written to the console.
        /// </summary>
        public override bool Update(IConnection con = null)
        {
            // The writes run one after another, so an exception partway leaves the keys written
            // before it already changed.
            try
            {
                OptionsRecord.SetOptionsValue(SECTION_KEY, DIRECTCLAIM_SUBKEY, ((int)InsuranceClaimPrint).ToString());
                OptionsRecord.SetOptionsValue(SECTION_KEY, RTPROVNOTIFY_SUBKEY, NotifyRealTimePlanEnabled ? 1 : 0);
                OptionsRecord.SetOptionsValue(SECTION_KEY, CLAIMREQUIREDATTACH_SUBKEY, RequiredClaimAttachmentEnabled ? 1 : 0);
                OptionsRecord.SetOptionsValue(SECTION_KEY, DIRECTSTATEMENT_SUBKEY, ((int)BillingStatementPrint).ToString());
                OptionsRecord.SetOptionsValue(SECTION_KEY, DIRECTLEDGER_SUBKEY, ((int)FamilyLedger).ToString());
                OptionsRecord.SetOptionsValue(SECTION_KEY, DIRECTWALKOUT_SUBKEY, ((int)Walkout).ToString());
                OptionsRecord.SetOptionsValue(SECTION_KEY, AUTOCLMATTACHENABLE_SUBKEY, AutoClaimAttachmentEnabled ? 1 : 0);
            }
            catch (Exception x)
            {
                System.Console.WriteLine("[E]Unable tp load direct processing options: " + x.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Options are never removed; a delete only reports false.
        /// </summary>
        public override bool Delete(IConnection con)
        {
            return false;
        }

        /// <summary>
        /// Inserting writes the same keys as an update.
        /// </summary>
        public override bool Insert(IConnection con)
        {
            return Update(con);
        }
    }
}
