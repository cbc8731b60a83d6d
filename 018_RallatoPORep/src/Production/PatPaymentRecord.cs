/*
 * Reads payment rows from Payment_view as PatPaymentRecord entities with plain auto-properties,
 * and offers static lookups by payment date, creation date and guarantor. Each lookup names a
 * DefineFilter whose ? placeholders are bound in the order the arguments are passed. ByGuarIDCon
 * can instead slice a preloaded collection: it binary-searches by guarantor through the CompareTo
 * below, then widens to the neighbouring rows with the same GuarId using GetTopIndex and
 * GetBottomIndex. That path depends on the preloaded collection already being sorted by GuarId.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

namespace Rallato.PORep.Production
{
	/// <summary>
	/// Summary description for PaymentRecord
	/// </summary>
	[TableMapping("Payment_view")]
    [IgnoreAutoTimestamp]
    [DefineFilter("GreaterThanDate", "PaymentDate >= ?", "@PaymentDate")]
    [DefineFilter("GreaterThanCreateDate", "CreateDate >= ?", "@CreateDate")]
    [DefineFilter("GuarId", "GuarId = ?", "@GuarId")]
    [DefineFilter("ByGuarAndPaymentDate", "GuarId = ? AND PaymentDate >= ?", new[] { "@GuarId", "@PaymentDate"})]
    public class PatPaymentRecord : Persistent, IComparable<PatPaymentRecord>
	{
        // These strings repeat the names given in the DefineFilter attributes above and are passed
        // to LoadByFilter to pick one of them.
        const string SELECT_BY_GTE_DATE = "GreaterThanDate";
        const string SELECT_BY_GTE_CDATE = "GreaterThanCreateDate";
        const string SELECT_BY_GUARID = "GuarId";

		public PatPaymentRecord() {}

        [ColumnMapping("GuarId")]
        public int GuarId { get; set; }

        [ColumnMapping("PaymentDate")]
        public DateTime Date { get; set; }

        [ColumnMapping("DefPayId")]
        public byte DefPayId { get; set; }

        [ColumnMapping("ProvId")]
        public string ProviderId { get; set; }

        [ColumnMapping("Amt")]
        public decimal Amount { get; set; }

        [ColumnMapping("CreateDate")]
        public DateTime CreateDate { get; set;}

        [ColumnMapping("Appliedtopa")]
        public bool AppliedtoPA { get; set; }

        public static EntityCollection<PatPaymentRecord> SelectByGreaterThanDate(DateTime date)
        {
            return EntityCollection<PatPaymentRecord>.LoadByFilter(SELECT_BY_GTE_DATE, date);
        }

        public static EntityCollection<PatPaymentRecord> SelectByGreaterThanCreateDate(DateTime createDate)
        {
            return EntityCollection<PatPaymentRecord>.LoadByFilter(SELECT_BY_GTE_CDATE, createDate);
        }

        public static EntityCollection<PatPaymentRecord> ByGuarID(int GuarId)
        {
            return EntityCollection<PatPaymentRecord>.LoadByFilter(SELECT_BY_GUARID, GuarId);
        }

        // With no preloaded collection this queries on con; otherwise it only searches
        // allPatPaymentRecords, which must be sorted by GuarId because the probe row carries
        // nothing else to compare.
        public static EntityCollection<PatPaymentRecord> ByGuarIDCon(Connection con, int GuarId, EntityCollection<PatPaymentRecord> allPatPaymentRecords)
        {
            if (allPatPaymentRecords == null)
            {
                return EntityCollection<PatPaymentRecord>.LoadByFilter(con, SELECT_BY_GUARID, GuarId);
            }

            EntityCollection<PatPaymentRecord> rows = EntityCollection<PatPaymentRecord>.EmptyCollection();
            PatPaymentRecord row = new PatPaymentRecord();
            int VGuarID = GuarId;
			row.GuarId = VGuarID;
			// The search can land on any record in a run of equal GuarIds, so the run is widened
			// both ways: for GuarIds [3,5,5,5,8] a hit at index 2 gives start 1 and end 3,
			// returning three rows.
			int index = allPatPaymentRecords.BinarySearch(row);
			// A negative index means no match, and the method then returns the empty collection
			// rather than null.
			if ((index >= 0) && (index < allPatPaymentRecords.Count))
			{
				int start = GetTopIndex(allPatPaymentRecords, VGuarID, index);
				int end = GetBottomIndex(allPatPaymentRecords, VGuarID, index);
				for (int i = start; i <= end; i++)
				{
					rows.Add(allPatPaymentRecords[i]);
				}
			}
			return rows;
		}
		// Walks down from a matching index and returns the first index of the run, or 0 when the
		// run reaches the start.
		private static int GetTopIndex(EntityCollection<PatPaymentRecord> records, int guarId, int startIndex)
		{
			for (int i = startIndex; i >= 0; i--)
			{
				if (records[i].GuarId != guarId)
				{
					return i + 1;
				}
			}
			return 0;
		}
		// Walks up from a matching index and returns the last index of the run, or Count - 1 when
		// the run reaches the end.
		private static int GetBottomIndex(EntityCollection<PatPaymentRecord> records, int guarId, int startIndex)
		{
			for (int i = startIndex; i < records.Count; i++)
			{
				if (records[i].GuarId != guarId)
				{
					return i - 1;
				}
			}
			return records.Count - 1;
		}

        public static EntityCollection<PatPaymentRecord> SelectByGuarAndPaymentDate(int GuarId, DateTime date)
        {
            // The guarantor binds to @GuarId and the date to @PaymentDate, in that order, so only
            // that guarantor's payments on or after the date are returned.
            return EntityCollection<PatPaymentRecord>.LoadByFilter("ByGuarAndPaymentDate", GuarId, date);
        }

        #region IComparable<PatPaymentRecord> Members

		// Orders by GuarId alone, so two payments of the same guarantor compare equal whatever
		// their dates or amounts.
		int IComparable<PatPaymentRecord>.CompareTo(PatPaymentRecord other)
		{
			int result = 0;
			if (this.GuarId > other.GuarId)
			{
				result = 1;
			}
			else if (this.GuarId < other.GuarId)
			{
				result = -1;
			}
			else
			{
				result = 0;
			}
			return result;
		}
		#endregion		
	}
}
