/*
 * Maps special adjustment rows from Adjustment_View and loads them for one GuarId. A lookup either
 * queries through the ByGuarId filter or, given a preloaded collection sorted by GuarId, slices
 * out the matching run in memory. CompareTo supplies that GuarId-only ordering, and the two index
 * helpers widen a binary-search hit to cover every record with the same GuarId.
 */
using System;
using System.Linq;

using Rallato.Persist.Core;
using Rallato.Persist;
using Rallato.Common;

namespace Rallato.PORep.Production
{
	/// <summary>Contains data for special adjustment transactions.</summary>
    [TableMapping("Adjustment_View"), IgnoreAutoTimestamp, DefineFilter("ByGuarId", @"GuarId = ?", "@GuarId"), ConstantColumnParameter("AdjustmentClass", SPECIAL_ADJUSTMENT_CLASS)]
    public class SpecialAdjRecord : Persistent, IComparable<SpecialAdjRecord>
    {
        /// <summary>
        /// Supplied to the ConstantColumnParameter attribute on the class as the value for the
        /// AdjustmentClass column.
        /// </summary>
        private const short SPECIAL_ADJUSTMENT_CLASS = 7;
        /// <summary>
        /// This is the same name that DefineFilter declares on the class, so the two must change
        /// together.
        /// </summary>
        private const string SELBY_GUARID = "ByGuarId";

		public SpecialAdjRecord()
		{ }

        public SpecialAdjRecord(int adjustmentId)
        {
            Load<SpecialAdjRecord>(adjustmentId);
        }

        [ColumnMapping("AdjustmentId"), AutoNumber()]
        public int AdjustmentId{get;set;}
        [ColumnMapping("GuarId")]
        public int GuarId{get;set;}
        [ColumnMapping("AdjustmentDate")]
        public DateTime Date{get;set;}
        [ColumnMapping("ProvId")]
        public string ProviderId { get; set; }
        [ColumnMapping("Amt")]
        public decimal Amount { get; set; }

        public static EntityCollection<SpecialAdjRecord> ByGuarID(int GuarId)
        {
            return EntityCollection<SpecialAdjRecord>.LoadByFilter(SELBY_GUARID,
                GuarId);
        }

        /// <summary>
        /// With a null collection it queries through the connection. Otherwise it never touches the
        /// database and returns an empty collection when no record matches.
        /// </summary>
        public static EntityCollection<SpecialAdjRecord> ByGuarIDCon(Connection con, int GuarId,
            EntityCollection<SpecialAdjRecord> allSpecialAdjRecords)
        {
            if (allSpecialAdjRecords == null)
            {
                return EntityCollection<SpecialAdjRecord>.LoadByFilter(con, SELBY_GUARID, GuarId);
            }

            EntityCollection<SpecialAdjRecord> adjs =
                EntityCollection<SpecialAdjRecord>.EmptyCollection();
            int index = -1;
            // The probe record carries only GuarId, which is all CompareTo compares. The
            // collection must already be sorted ascending by GuarId for the search to work. A
            // negative result means no match, and a hit may land anywhere inside a run of equal
            // GuarIds, which is why the run is widened next.
            index = allSpecialAdjRecords.BinarySearch(new SpecialAdjRecord { GuarId = GuarId });
            if (index >= 0 && index < allSpecialAdjRecords.Count)
            {
                // Example: GuarIds [3,5,5,5,8] searched for 5 might hit index 2. GetTopIndex walks
                // 2, 1, 0, meets 3 at index 0 and returns 1. GetBottomIndex walks 2, 3, 4, meets 8
                // at index 4 and returns 3. Indexes 1 to 3 are copied.
                int top = GetTopIndex(allSpecialAdjRecords, GuarId, index);
                int bottom = GetBottomIndex(allSpecialAdjRecords, GuarId, index);
                for (int i = top; i <= bottom; i++)
                {
                    adjs.Add(allSpecialAdjRecords[i]);
                }
            }
            return adjs;
        }

        /// <summary>
        /// Walks backward from the hit to the first index of the run, returning 0 when the run
        /// reaches the start of the collection.
        /// </summary>
        private static int GetTopIndex(EntityCollection<SpecialAdjRecord> records, int guarId,
            int startIndex)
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

        /// <summary>
        /// Walks forward from the hit to the last index of the run, returning Count - 1 when the
        /// run reaches the end.
        /// </summary>
        private static int GetBottomIndex(EntityCollection<SpecialAdjRecord> records, int guarId,
            int startIndex)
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

        /// <summary>
        /// Orders by GuarId only, so records sharing a GuarId compare equal whatever their date or
        /// amount. A null other throws a NullReferenceException.
        /// </summary>
        int IComparable<SpecialAdjRecord>.CompareTo(SpecialAdjRecord other)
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
    }
}
