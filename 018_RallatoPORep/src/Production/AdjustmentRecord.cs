/*
 * Maps rows of Adjustment_View to adjustment records and loads them by adjustment date, by create
 * date or by guarantor. The filters are declared as attributes under the names held in the
 * constants, and each loader runs one through EntityCollection.LoadByFilter. ByGuarIDCon can
 * instead slice a preloaded collection in memory. It binary-searches with a throwaway record that
 * carries only the GuarId, then widens the hit to the whole run of equal GuarIds with GetTopIndex
 * and GetBottomIndex. That path depends on CompareTo, which orders records by GuarId alone.
 */
using System;

using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Finance;

namespace Rallato.PORep.Production
{
    [TableMapping("Adjustment_View")]
    [IgnoreAutoTimestamp]
    [DefineFilter(SELECT_GTE_DATE, "AdjustmentDate >= ?", "@AdjustmentDate")]
    [DefineFilter(SELECT_GTE_CDATE, "CreateDate >= ?", "@CreateDate")]
    [DefineFilter(SELECT_BYGUARID, "GuarId = ?", "@GuarId")]
    [ConstantColumnParameter("AdjustmentClass", (short)EAdjustmentClass.StandardAdj)]
    public class AdjustmentRecord : Persistent, IComparable<AdjustmentRecord>
    {
        #region Constants

        /// <summary>
        /// Filter names; each must equal the name in its DefineFilter attribute, because the
        /// loaders pass these strings to LoadByFilter.
        /// </summary>
        private const string SELECT_GTE_DATE = "GreaterThanDate";
        private const string SELECT_GTE_CDATE = "GreaterThanCreateDate";
        private const string SELECT_BYGUARID = "ByGuarId";

        #endregion

        #region Construction/start-up

        public AdjustmentRecord()
        {
        }

        public AdjustmentRecord(int adjustmentId)
        {
            // Loads the row whose key is adjustmentId into this instance.
            Load<AdjustmentRecord>(adjustmentId);
        }

        #endregion

        #region Public properties

        [ColumnMapping("GuarId")]
        public int GuarId
        {
            get;
            set;
        }

        [ColumnMapping("AdjustmentDate")]
        public DateTime Date
        {
            get;
            set;
        }

        [ColumnMapping("AdjustmentOrder")]
        public short OrderX
        {
            get;
            set;
        }

        [ColumnMapping("ProvId")]
        public string ProviderId
        {
            get;
            set;
        }

        [ColumnMapping("Amt")]
        public decimal Amount
        {
            get;
            set;
        }

        [ColumnMapping("CreateDate")]
        public DateTime CreateDate
        {
            get;
            set;
        }

        [ColumnMapping("surfm")]
        public bool OffsettingAdjustment
        {
            get;
            set;
        }
        #endregion

        #region Public static methods

        public static EntityCollection<AdjustmentRecord>
            SelectByGreaterThanDate(DateTime date)
        {
            return EntityCollection<AdjustmentRecord>.LoadByFilter(SELECT_GTE_DATE, date);
        }

        public static EntityCollection<AdjustmentRecord>
            SelectByGreaterThanCreateDate(DateTime createDate)
        {
            return EntityCollection<AdjustmentRecord>.LoadByFilter(SELECT_GTE_CDATE, createDate);
        }

        /// <summary>
        /// This method returns all adjustments from a given guarantor
        /// </summary>
        /// <param name="GuarId">The guarId.</param>
        public static EntityCollection<AdjustmentRecord>
            ByGuarID(int GuarId)

        {
            return EntityCollection<AdjustmentRecord>.LoadByFilter(SELECT_BYGUARID, GuarId);
        }

        public static EntityCollection<AdjustmentRecord>
            ByGuarIDCon(Connection con, int GuarId, EntityCollection<AdjustmentRecord> allAdjustmentRecords)

        {
            // With no preloaded collection, the guarantor's adjustments are read from the database
            // on the given connection.
            if (allAdjustmentRecords == null)
            {
                return EntityCollection<AdjustmentRecord>.LoadByFilter(con, SELECT_BYGUARID, GuarId);
            }

            var entities = EntityCollection<AdjustmentRecord>.EmptyCollection();

            var lookup = new AdjustmentRecord();
            lookup.GuarId = GuarId;

            // The preloaded collection must be sorted by GuarId for this search to work. A
            // negative result means no record has the GuarId, and an empty collection is returned.
            // With several matches the search may land on any of them, so the hit is widened
            // below.
            int index = allAdjustmentRecords.BinarySearch(lookup);
            if (index >= 0 && index < allAdjustmentRecords.Count)
            {
                // Example: with GuarIds [3, 5, 5, 5, 7] and the search landing on index 2, top is
                // 1 and bottom is 3. The records at indexes 1 to 3 are added as the same objects,
                // not copies.
                var topIndex = GetTopIndex(allAdjustmentRecords, GuarId, index);
                var bottomIndex = GetBottomIndex(allAdjustmentRecords, GuarId, index);

                for (int i = topIndex; i <= bottomIndex; i++)
                {
                    entities.Add(allAdjustmentRecords[i]);
                }
            }

            return entities;
        }

        /// <summary>
        /// Walks back from startIndex and returns the first index of the run of records with
        /// guarId, or 0 when the run reaches the start of the collection.
        /// </summary>
        private static int GetTopIndex(EntityCollection<AdjustmentRecord> records, int guarId, int startIndex)
        {
            int index = startIndex;

            for (int i = index; i >= 0; i--)
            {
                if (records[i].GuarId != guarId)
                {
                    return i + 1;
                }
            }

            return 0;
        }
        /// <summary>
        /// Walks forward from startIndex and returns the last index of the run, or Count - 1 when
        /// the run reaches the end.
        /// </summary>
        private static int GetBottomIndex(EntityCollection<AdjustmentRecord> records, int guarId, int startIndex)
        {
            int index = startIndex;

            for (int i = index; i < records.Count; i++)
            {
                if (records[i].GuarId != guarId)
                {
                    return i - 1;
                }
            }

            return records.Count - 1;
        }

        #endregion

        #region IComparable method

        /// <summary>
        /// Compares by GuarId only, so records of the same guarantor compare equal whatever their
        /// dates or amounts.
        /// </summary>
        int IComparable<AdjustmentRecord>.CompareTo(AdjustmentRecord other)
        {
            int result = 0;

            if (GuarId > other.GuarId)
            {
                result = 1;
            }
            else if (GuarId < other.GuarId)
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
