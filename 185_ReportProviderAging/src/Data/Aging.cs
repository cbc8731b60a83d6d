/*
 * Maps a row of the Aging table to a guarantor's billing type and last billing date. The
 * repository loads one per guarantor and attaches it to each transaction record.
 */
using System;
using Rallato.Common.Progress;
using Rallato.POAssist;
using Rallato.Persist;
using Rallato.Persist.Attributes.TableLevelAttributes;
using Report.ProviderAging.Models;

namespace Report.ProviderAging.Data
{
    [TableMapping("Aging")]
    public class Aging : Persistent
    {
        [ColumnMapping("BillingType")]
        public byte BillingType { get; set; }

        [ColumnMapping("LastBillingDate")]
        public DateTime StatementDate { get; set; }

        [ColumnMapping("GuarId")]
        public int GuarantorId { get; set; }
    }
}
