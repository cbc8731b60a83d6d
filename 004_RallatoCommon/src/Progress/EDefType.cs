/*
 * Definition categories stored as a byte, each with an explicit value. The values are not
 * contiguous: no member uses 0x0F, 0x1B, 0x21 or 0x22, so casting one of those numbers gives an
 * unnamed value.
 */
using System;

namespace Rallato.Common.Progress
{
    public enum EDefType : byte
    {
        DEF_BILLINGTYPE = 0x01,
        DEF_MEDALERT = 0x02 ,
        DEF_REFTYPE = 0x03,
        DEF_FOLLOWUP = 0x03,
        DEF_ALTPROCNAME = 0x04,
        DEF_APPTCODETYPE = 0x05,
        DEF_PAYMENT = 0x06,
        DEF_RSSTATUS = 0x07,
        DEF_INITREASON = 0x08,
        DEF_ADJUSTMENT = 0x09 ,
        DEF_TABLENAME = 0x0A,
        DEF_ALERTNOTES = 0x0B ,
        DEF_RECALLSTATUS = 0x0C ,
        DEF_CLAIMFORMAT = 0x0D ,
        DEF_GLOBALERROR = 0x0E ,
        DEF_PROCCODECAT = 0x10 ,
        DEF_PAINTTYPE = 0x11 ,
        DEF_ABNORMALITY = 0x12 ,
        DEF_FEENAMES = 0x13 ,
        DEF_INSPERCENT = 0x14 ,
        DEF_SECURITY = 0x15,
        DEF_ANNOTATE = 0x16,
        DEF_TAXDISCOUNT = 0x17,
        DEF_DIAGNOSTICS = 0x18,
        DEF_PROVSPECIALTY = 0x19,
        DEF_ATTACHMENTCODE = 0x1A, // Document Center Attachment Icon Codes
        DEF_REFERRALSPECIALTY = 0x1C,
        DEF_PROVIDERIDCODES = 0x1D,
        DEF_TXFINANCEDESC = 0x1E,
        DEF_TXTEMPLATENAME = 0x1F,
        DEF_CNOTETEMPLATECAT = 0x20,
        DEF_PAT_ED_CATEGORY = 0x23,
        DEF_QUESTIONAIRE_CATEGORY = 0x24,
        DEF_BILLING_STATMNT_NOTE = 0x25,
        DEF_CUSTOM_CLAIM_NOTE = 0x26,
        DEF_CUSTOM_PROCEDURE_NOTE = 0x27,
        /// <summary>
        /// The five audit numbering categories take the consecutive values 0x28 through 0x2C.
        /// </summary>
        DEF_AUDIT_NUM_DAY_SHEET = 0x28,
        DEF_AUDIT_NUM_RECEIPTS = 0x29,
        DEF_AUDIT_NUM_ADJUSTMENT = 0x2A,
        DEF_AUDIT_NUM_DEPOSIT_SLIP = 0x2B,
        DEF_AUDIT_NUM_AUDIT_TRAIL = 0x2C,
    }
}
