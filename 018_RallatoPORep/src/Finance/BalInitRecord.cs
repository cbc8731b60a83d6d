using Rallato.Persist;
using System;

namespace Rallato.PORep.Finance
{
    // This just provides a snapshot of the compiled balances at the moment of the auto/zero balance
    // cutover date.  We need this to keep the inital balances available for anyone who might
    // want to review them in the future.
    [DefineFilter(SELBY_PATID, "PatId = ?", "@PatId")]
    [DefineFilter(SELBY_DATEGTE, "BalDate >= ?", "@BalDate")]
    [DefineFilter(SELBY_CDATEGTE, "CreateDate >= ?", "@CreateDate")]
    [DefineFilter(SELBY_GUARID, "GuarId = ?", "@GuarId")]
    [ConstantColumnParameter("BalClass", (byte)1)]
    [IgnoreAutoTimestampAttribute()]
    [TableMapping("Balance_View")]
    public class BalInitRecord : Persistent, IComparable<BalInitRecord>
    {
        #region Query Definitions
        /// <summary>
        /// Filter keys name the DefineFilter entries on the class; changing a value here breaks the
        /// match with its attribute and the load methods that use it.
        /// </summary>
        private const string SELBY_PATID = "SelectByPatId";
        private const string SELBY_DATEGTE = "GreaterThanDate";
        private const string SELBY_CDATEGTE = "GreaterThanCreateDate";
        private const string SELBY_GUARID = "ByGuarID";

        #endregion

        #region Constructors/Destructor
        /// <summary>
        /// Every column stays at its default until the persistence layer fills it, so a bare
        /// instance is only good as a search key or as a target for loading.
        /// </summary>
        public BalInitRecord()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets/Sets the Patient ID (PatId in DB)
        /// </summary>
        [ColumnMapping("PatId")]
        public int PatId { get; set; }
        /// <summary>
        /// Gets/Sets the Guarntor ID for these balances
        /// </summary>
        [ColumnMapping("GuarId")]
        public int GuarId { get; set; }
        /// <summary>
        /// Gets/Sets the Date these balances were compiled
        /// </summary>
        [ColumnMapping("BalDate")]
        public DateTime Date { get; set; }
        /// <summary>
        /// Gets/Sets the Provider ID that these balances are compiled (I think this doesn't apply)
        /// </summary>
        [ColumnMapping("ProvId")]
        public string ProviderId { get; set; }
        /// <summary>
        /// Gets/Sets the Total Amount of all balances and providers
        /// </summary>
        [ColumnMapping("TotalAmt")]
        public decimal TotalAmount { get; set; }
        /// <summary>
        /// Gets/Sets the Balance0 amount of all balances and providers
        /// </summary>
        [ColumnMapping("Balance0")]
        public decimal Balance0 { get; set; }
        /// <summary>
        /// Gets/Sets the Balance30 amount of all balances and providers
        /// </summary>
        [ColumnMapping("Balance30")]
        public decimal Balance30 { get; set; }
        /// <summary>
        /// Gets/Sets the CreateDate.
        /// </summary>
        [ColumnMapping("CreateDate")]
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// Gets/Sets the Balance60 amount of all balances and providers
        /// </summary>
        [ColumnMapping("Balance60")]
        public decimal Balance60 { get; set; }
        /// <summary>
        /// Gets/Sets the Balance90 amount of all balances and providers
        /// </summary>
        [ColumnMapping("Balance90")]
        public decimal Balance90 { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Loads BalInitRecords based on the given patient id
        /// </summary>
        /// <param name="patId">Patient id that you want records for</param>
        /// <returns>An EntityCollection of BalInitRecords</returns>
        public static EntityCollection<BalInitRecord> LoadByPatId(int patId)
        {
            // A null connection is passed through to the filter load, which then handles the
            // connection itself.
            return LoadByPatId(null, patId);
        }
        /// <summary>
        ///  Loads BalInitRecords based on the given patient id 
        /// </summary>
        /// <param name="con">Open connection to load records with</param>
        /// <param name="patId">Patient id that you want records for</param>
        /// <returns>An EntityCollection of BalInitRecords</returns>
        public static EntityCollection<BalInitRecord> LoadByPatId(Core.Connection con, int patId)
        {
            return EntityCollection<BalInitRecord>.LoadByFilter(con, SELBY_PATID, patId);
        }
        /// <summary>
        /// Loads BalInitRecords based on the given date.
        /// </summary>
        /// <param name="date">Date for finding all records after it</param>
        /// <returns>An EntityCollection of BalInitRecords</returns>
        public static EntityCollection<BalInitRecord> SelectByGreaterThanDate(DateTime date)
        {
            // Matches BalDate on or after the given date; the filter is ">=", so a record dated
            // exactly on the boundary is included.
            return EntityCollection<BalInitRecord>.LoadByFilter(SELBY_DATEGTE, date);
        }
        /// <summary>
        /// Loads BalInitRecords with a create date on or greater than the give date.
        /// </summary>
        /// <param name="createDate">Date for finding all records after it</param>
        /// <returns>An EntityCollection of BalInitRecords</returns>
        public static EntityCollection<BalInitRecord> SelectByGreaterThanCreateDate(DateTime createDate)
        {
            // This matches on CreateDate, when the row was written, not on BalDate, when the
            // balances were compiled; the boundary is inclusive.
            return EntityCollection<BalInitRecord>.LoadByFilter(SELBY_CDATEGTE, createDate);
        }
        /// <summary>
        /// Loads BalInitRecords based on the given guarantor id
        /// </summary>
        /// <param name="GuarId">Guarantor id that you want records for</param>
        /// <returns>An EntityCollection of BalInitRecords</returns>
        public static EntityCollection<BalInitRecord> ByGuarId(int GuarId)
        {
            return EntityCollection<BalInitRecord>.LoadByFilter(SELBY_GUARID, GuarId);
        }
        /// <summary>
        /// Loads BalInitRecords based on the given guarantor id woth a given connection
        /// </summary>
        /// <param name="con">Open connection to load records with</param>
        /// <param name="GuarId">Guarantor id that you want records for</param>
        /// <returns>An EntityCollection of BalInitRecords</returns>
        public static EntityCollection<BalInitRecord> ByGuarIdCon(Core.Connection con, int GuarId, EntityCollection<BalInitRecord> allBalInitRecords)
        {
            // With no preloaded list, this falls back to a database query, so the connection is
            // only used on this path.
            if (allBalInitRecords == null)
                return EntityCollection<BalInitRecord>.LoadByFilter(con, SELBY_GUARID, GuarId);

            // The preloaded list must already be sorted by GuarId through CompareTo, or the binary
            // search below can miss matches or land on a wrong entry.
            EntityCollection<BalInitRecord> returnCollection = EntityCollection<BalInitRecord>.EmptyCollection();
            // The probe only needs GuarId because CompareTo compares nothing else.
            BalInitRecord compareItem = new BalInitRecord() { GuarId = GuarId };
            // A negative result means no record for this guarantor, and the method then returns an
            // empty collection rather than null.
            int foundIndex = allBalInitRecords.BinarySearch(compareItem);

            // The binary search can land on any record of a run of equal GuarIds, so the run is
            // widened in both directions from the hit.
            if (foundIndex >= 0 && foundIndex < allBalInitRecords.Count)
            {
                // For example, if GuarIds are [3, 5, 5, 5, 8] and the hit is index 2, top is 1 and
                // bottom is 3, which returns all three records for guarantor 5.
                int topIndex = GetTopIndex(allBalInitRecords, GuarId, foundIndex);
                int bottomIndex = GetBottomIndex(allBalInitRecords, GuarId, foundIndex);

                // Both ends are inclusive, so a single matching record gives top == bottom and one
                // item.
                for (int i = topIndex; i <= bottomIndex; i++)
                {
                    returnCollection.Add(allBalInitRecords[i]);
                }
            }
            
            // The returned items are the same instances held in allBalInitRecords, so changes to
            // them show up in both collections.
            return returnCollection;
        }

        /// <summary>
        /// Gets the index of the first item with the specified guarid
        /// </summary>
        /// <param name="records"></param>
        /// <param name="guarId"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        private static int GetTopIndex(EntityCollection<BalInitRecord> records, int guarId, int startIndex)
        {
            // Walks back from a known match; startIndex must point at a record with guarId, or the
            // result is startIndex + 1.
            for (int i = startIndex; i >= 0; i--)
            {
                if (records[i].GuarId != guarId)
                    return i + 1;
            }
            // Reached only when every record from startIndex down to index 0 matches, so the run
            // begins at the start of the list.
            return 0;
        }

        /// <summary>
        /// Gets the index of the last item with the specified guarid
        /// </summary>
        /// <param name="records"></param>
        /// <param name="guarId"></param>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        private static int GetBottomIndex(EntityCollection<BalInitRecord> records, int guarId, int startIndex)
        {
            // Mirror of GetTopIndex; it stops at the first different GuarId after the run.
            for (int i = startIndex; i < records.Count; i++)
            {
                if (records[i].GuarId != guarId)
                    return i - 1;
            }
            // The run reaches the end of the list, so the last index is the bottom.
            return records.Count - 1;
        }

        /// <summary>
        /// Used to sort a collection
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        int IComparable<BalInitRecord>.CompareTo(BalInitRecord other)
        {
            // Compares only GuarId, so records for the same guarantor count as equal whatever
            // their dates, and sorting does not order them within a guarantor.
            int value = 0;
            if (GuarId > other.GuarId)
                value = 1;
            else if (GuarId < other.GuarId)
                value = -1;
            else
                value = 0;
            return value;
        }
        #endregion
    }
}
