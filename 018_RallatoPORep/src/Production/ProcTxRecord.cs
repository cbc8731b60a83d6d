/*
 * Reads procedure rows from ProcTx_view as ProcTxRecord entities with plain auto-properties. They
 * can be loaded singly by key, or in collections by procedure date or patient, with variants that
 * drop rows whose chart status is 112. SelectByPatIdAndDate either queries by patient and exact
 * date, or works on a preloaded collection sorted by PatId. In that case it binary-searches the
 * collection, widens to the run of the same patient through GetTopIndex and GetBottomIndex, and
 * keeps only rows whose Date equals the requested one. The PatId-only CompareTo is what makes that
 * search work.
 */
using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Common.Progress;

namespace Rallato.PORep.Production
{
    [TableMapping("ProcTx_view")]
    [IgnoreAutoTimestamp]
    [DefineFilter("GreaterThanDate", "ProcDate >= ?", "@ProcDate")]
    [DefineFilter("GreaterThanDateIREJECT", "ProcDate >= ? AND chartstatus != 112", "@ProcDate")]
    [DefineFilter("ByPatIdAndDate", "PatId = ? AND ProcDate = ? ", "@PatId", "@ProcDate")]
    [DefineFilter("ByPatId", "PatId = ? ", "@PatId")]
    [DefineFilter("ByPatIdAndStatus", "PatId = ? and chartstatus != 112", "@PatId")]
    public class ProcTxRecord : Persistent, IComparable<ProcTxRecord>
    {
        private const string SELBY_GTE_DATE = "GreaterThanDate";
        private const string SELBY_PATIDDATE = "ByPatIdAndDate";
        private const string SELBY_GTE_DATE_IGNOREREJECTS = "GreaterThanDateIREJECT";

        public ProcTxRecord() { }

        public ProcTxRecord(int procedureId)
        {
            this.Load<ProcTxRecord>(procedureId);
        }

        #region ColumnMapping

        [ColumnMapping("PatId")]
        public int PatId { get; set; }

        [ColumnMapping("ProcId"), AutoNumber]
        public int ProcedureId { get; set; }

        [ColumnMapping("GuarId")]
        public int GuarId { get; set; }

        [ColumnMapping("Chartstatus")]
        public EChartStatus ChartStatus { get; set; }

        [ColumnMapping("ProcDate")]
        public DateTime Date { get; set; }

        [ColumnMapping("ProvId")]
        public string ProviderId { get; set; }

        [ColumnMapping("Amt")]
        public decimal Amount { get; set; }

        [ColumnMapping("CreateDate")]
        public DateTime CreateDate { get; set; }

        [ColumnMapping("InvalidAsOfFlagsTPDate")]
        public DateTime TpDate { get; set; }

        [ColumnMapping("TxCaseId")]
        public int TxCaseId { get; set; }
        #endregion


        public static EntityCollection<ProcTxRecord> SelectByGreaterThanDate(DateTime date)
        {
            return SelectByGreaterThanDate(date, false);
        }

        /// <summary>
        /// With the flag set, the GreaterThanDateIREJECT filter adds chartstatus != 112 to the date
        /// condition; otherwise every status is returned.
        /// </summary>
        public static EntityCollection<ProcTxRecord> SelectByGreaterThanDate(DateTime date, bool IngnoreRejectedTxProcedures)
        {
            if (IngnoreRejectedTxProcedures)
            {
                return EntityCollection<ProcTxRecord>.LoadByFilter(SELBY_GTE_DATE_IGNOREREJECTS, date);
            }
            else
            {
                return EntityCollection<ProcTxRecord>.LoadByFilter(SELBY_GTE_DATE, date);
            }
        }

        /// <summary>
        /// With no preloaded collection this queries by PatId and Date; otherwise allProcTxRecords
        /// must already be sorted by PatId, since the probe row sets only PatId.
        /// </summary>
        public static EntityCollection<ProcTxRecord> SelectByPatIdAndDate(int PatId, DateTime Date, EntityCollection<ProcTxRecord> allProcTxRecords)
        {
            if (allProcTxRecords == null)
            {
                return EntityCollection<ProcTxRecord>.LoadByFilter(SELBY_PATIDDATE, PatId, Date);
            }

            EntityCollection<ProcTxRecord> rows = EntityCollection<ProcTxRecord>.EmptyCollection();

            int index = -1;
            ProcTxRecord row = new ProcTxRecord();
            int VPatID = PatId;
            row.PatId = VPatID;
            // The search can hit any row of a patient's run, so the run is widened both ways: for
            // PatIds [4,7,7,7,9] a hit at index 3 gives start 1 and end 3, and those three rows
            // are then checked by date.
            index = allProcTxRecords.BinarySearch(row);
            if ((index >= 0) && (index < allProcTxRecords.Count))
            {
                int start = GetTopIndex(allProcTxRecords, VPatID, index);
                int end = GetBottomIndex(allProcTxRecords, VPatID, index);
                for (int i = start; i <= end; i++)
                {
                    // this step is neccesary because we are using one big collection as a sorted list of matches versus mutltiple
                    // collections all holding the same reference type.
                    //
                    if (Date == allProcTxRecords[i].Date)
                    {
                        // DateTime equality compares ticks, so a stored ProcDate carrying a time
                        // of day will not match a Date argument set to midnight.
                        rows.Add(allProcTxRecords[i]);
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// Walks down from a matching index and returns the first index of the run, or 0 when the
        /// run reaches the start.
        /// </summary>
        private static int GetTopIndex(EntityCollection<ProcTxRecord> records, int patid, int startIndex)
        {
            for (int i = startIndex; i >= 0; i--)
            {
                if (records[i].PatId != patid)
                {
                    return i + 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Walks up from a matching index and returns the last index of the run, or Count - 1 when
        /// the run reaches the end.
        /// </summary>
        private static int GetBottomIndex(EntityCollection<ProcTxRecord> records, int patid, int startIndex)
        {
            for (int i = startIndex; i < records.Count; i++)
            {
                if (records[i].PatId != patid)
                {
                    return i - 1;
                }
            }
            return records.Count - 1;
        }

        public static EntityCollection<ProcTxRecord> SelectByPatId(int PatId)
        {
            return SelectByPatId(PatId, false);
        }
        
        /// <summary>
        /// The flag picks ByPatIdAndStatus, which adds chartstatus != 112, over the plain ByPatId
        /// filter.
        /// </summary>
        public static EntityCollection<ProcTxRecord> SelectByPatId(int PatId, bool IngnoreRejectedTx)
        {
            if (IngnoreRejectedTx)
            {
                return EntityCollection<ProcTxRecord>.LoadByFilter("ByPatIdAndStatus", PatId);
            }
            else
            {
                return EntityCollection<ProcTxRecord>.LoadByFilter("ByPatId", PatId);
            }
        }

        #region IComparable<ProcTxRecord> Members

        /// <summary>
        /// Compares PatId only, so all rows of one patient compare equal to one another whatever
        /// their dates, which is why date matching happens after the search.
        /// </summary>
        int IComparable<ProcTxRecord>.CompareTo(ProcTxRecord other)
        {
            int result = 0;
            if (this.PatId > other.PatId)
            {
                result = 1;
            }
            else if (this.PatId < other.PatId)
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
