using System;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.XMLEngine;

namespace Rallato.PORep.Production
{
	/// <summary>
	/// ORM class for Charges, which contains late charges and Finance Charges
	/// </summary>
    [TableMapping("Charges_view")]
    [IgnoreAutoTimestamp]
    [DefineFilter("GreaterThanDate", "ChargeDate >= ?", "@ChargeDate")]
    [DefineFilter("GreaterThanCreateDate", "CreateDate >= ?", "@CreateDate")]
    [DefineFilter("ByGuaratorId", "GuarId = ?", "@GuarId")]
    [DefineFilter("ByGuarAndChargeDate", "GuarId = ? AND ChargeDate >= ?", new string[] { "@GuarId", "@ChargeDate" })]
    public class FinAndLateChargeRecord : Persistent, IComparable<FinAndLateChargeRecord>
	{
        /// <summary>Constant reference to the Define Filter GreaterThanDate</summary>
        private const string SELBY_GTE_DATE = "GreaterThanDate";
        /// <summary>Constant reference to the Define Filter GreaterThanCreateDate</summary>
        private const string SELBY_GTE_CDATE = "GreaterThanCreateDate";
        /// <summary>Constant reference to the Define Filter ByGuaratorId</summary>
        private const string SELBY_GUARID = "ByGuaratorId";

		/// <summary>
		/// Default constructor
		/// </summary>
        public FinAndLateChargeRecord()
        {}

		/// <summary>
		/// Constructor. ChargesId is required
		/// </summary>
		/// <param name="chargesId"></param>
        public FinAndLateChargeRecord(int chargesId)
        {
			// Loads the charge row from Charges_view by its key. The class ignores auto
			// timestamps.
			Load<FinAndLateChargeRecord>(chargesId);
        }

        /// <summary>
        /// Guarantor Id for the charge
        /// </summary>
        [ColumnMapping("GuarId")]
        public int GuaratorId { get; set; }

        /// <summary>
        /// Date
        /// </summary>
        [ColumnMapping("ChargeDate")]
        public DateTime Date { get; set; }

        /// <summary>
        /// Provider Id
        /// </summary>
        [ColumnMapping("ProvId")]
        public string ProviderId { get; set; }

        /// <summary>
        /// Amount
        /// </summary>
        [ColumnMapping("Amt")]
        public decimal Amount { get; set; }

		/// <summary>
		/// Date
		/// </summary>
		[ColumnMapping("CreateDate")]
		public DateTime CreateDate { get; set; }

		/// <summary>
		/// Chargeclass
		/// </summary>
		[ColumnMapping("Chargeclass")]
        public byte Chargeclass { get; set; }

		#region Integration of Select By Greater Than Date

		/// <summary>
		/// Selects based of Date
		/// </summary>
		/// <param name="date">Date</param>
		/// <returns></returns>
        public static EntityCollection<FinAndLateChargeRecord> SelectByGreaterThanDate(DateTime date)
		{
            // Filters on ChargeDate, inclusive of the given date.
            return EntityCollection<FinAndLateChargeRecord>.LoadByFilter(SELBY_GTE_DATE, date);
		}

		#endregion

		#region Integration of SelectByGreaterThanCreateDate

		/// <summary>
		/// Selects based on Create Date
		/// </summary>
		/// <param name="createDate">Date</param>
		/// <returns></returns>
        public static EntityCollection<FinAndLateChargeRecord> SelectByGreaterThanCreateDate(DateTime createDate)
		{
            return EntityCollection<FinAndLateChargeRecord>.LoadByFilter(SELBY_GTE_CDATE, createDate);
		}

        #endregion

        #region Integration of SelectByGuaratorId

        /// <summary>
        /// Selects using the guar id
        /// </summary>
        /// <param name="GuaratorId">Guarantor Id</param>
        /// <returns></returns>
        public static EntityCollection<FinAndLateChargeRecord> ByGuaratorId(int GuaratorId)
        {
            return EntityCollection<FinAndLateChargeRecord>.LoadByFilter(SELBY_GUARID, GuaratorId);
        }

        /// <summary>
        /// Selects using the guar id. Passing in null gets the records from the DB
        /// </summary>
        /// <param name="GuaratorId">Guarantor Id</param>
        /// <returns></returns>
        public static EntityCollection<FinAndLateChargeRecord> ByGuaratorIdCon(Connection con, int GuaratorId, EntityCollection<FinAndLateChargeRecord> allFinAndLateChargeRecords)
        {
            // When no collection is preloaded, the records are read from the database over the
            // supplied connection.
            if (allFinAndLateChargeRecords == null)
            {
                return EntityCollection<FinAndLateChargeRecord>.LoadByFilter(con, SELBY_GUARID, GuaratorId);
            }
            else
            {
                EntityCollection<FinAndLateChargeRecord> records = EntityCollection<FinAndLateChargeRecord>.EmptyCollection();

                // A probe record with only GuaratorId set is enough, because CompareTo compares
                // nothing else. The preloaded collection must be sorted by GuaratorId.
                FinAndLateChargeRecord comparingRecord = new FinAndLateChargeRecord();
                int gId = GuaratorId;
                comparingRecord.GuaratorId = gId;

                int idx = allFinAndLateChargeRecords.BinarySearch(comparingRecord);

                // A negative index means the guarantor has no charges, and an empty collection is
                // returned.
                if ((idx >= 0) && idx < allFinAndLateChargeRecords.Count)
                {
                    int topIndex = GetTopIndex(allFinAndLateChargeRecords, gId, idx);
                    int bottomIndex = GetBottomIndex(allFinAndLateChargeRecords, gId, idx);

                    for (int i = topIndex; i <= bottomIndex; i++)
                    {
                        records.Add(allFinAndLateChargeRecords[i]);
                    }
                }

                return records;
            }
        }

        private static int GetTopIndex(EntityCollection<FinAndLateChargeRecord> records, int guarId, int startIndex)
        {
            // Walks back from a matching index to the first record of this guarantor. It returns 0
            // when the run starts at the head of the list.
            for (int i = startIndex; i >= 0; i--)
            {
                if (records[i].GuaratorId != guarId)
                {
                    return i + 1;
                }
            }

            return 0;
        }

        private static int GetBottomIndex(EntityCollection<FinAndLateChargeRecord> records, int guarId, int startIndex)
        {
            // Walks forward to the last record of this guarantor. It returns Count - 1 when the
            // run reaches the end. For example, with [2,4,4] starting at 1, the result is 2.
            for (int i = startIndex; i < records.Count; i++)
            {
                if (records[i].GuaratorId != guarId)
                {
                    return i - 1;
                }
            }

            return records.Count - 1;
        }

        #endregion

        #region SelectByGuarAndChargeDate

        /// <summary>
        /// Selects based of GuarId and Date
        /// </summary>
        /// <param name="GuarId">GuarId</param>
        /// <param name="date">Date</param>
        /// <returns></returns>
        public static EntityCollection<FinAndLateChargeRecord> SelectByGuarAndChargeDate(int GuarId, DateTime date)
        {
            // Matches GuarId exactly and ChargeDate on or after the given date.
            return EntityCollection<FinAndLateChargeRecord>.LoadByFilter("ByGuarAndChargeDate", GuarId, date);
        }

        #endregion

		#region IComparable<FinAndLateChargeRecord> Members

		int IComparable<FinAndLateChargeRecord>.CompareTo(FinAndLateChargeRecord other)
		{
			int ret = 0;
			// Compares by GuaratorId alone, which is the ordering the in-memory guarantor lookup
			// relies on.
			if (this.GuaratorId > other.GuaratorId)
			{
				ret = 1;
			}
			else if (this.GuaratorId < other.GuaratorId)
			{
				ret = -1;
			}
			else
			{
				ret = 0;
			}
			return ret;
		}

		#endregion
	}
}
