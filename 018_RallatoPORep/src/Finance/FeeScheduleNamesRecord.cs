namespace Rallato.PORep.Finance
{
    using System;
    using System.Collections.Generic;
    using Rallato.Persist;
    using Rallato.Persist.Core;
    using Rallato.Persist.Common;
    using Rallato.Common;

    /// <summary>
    /// Maps one row of FeeScheduleNames, keyed by a short category id, so only ids up to 32767 fit;
    /// instances sort by that id.
    /// </summary>
    [TableMapping("FeeScheduleNames")]
    public class FeeScheduleNamesRecord : Persistent, IComparable<FeeScheduleNamesRecord>
    {


        short _categoryId;
        string _feeName;

        /// <summary>
        /// Default constructor
        /// </summary>
        public FeeScheduleNamesRecord()
            : base()
        {
        }

        /// <summary>
        /// Constructor for existing record
        /// </summary>
        /// <param name="categoryId">Category id to load</param>
        public FeeScheduleNamesRecord(short categoryId)
        {
            // Loads the row whose key equals categoryId into this instance.
            Load<FeeScheduleNamesRecord>(categoryId);
        }
        #region Properties

        /// <summary>
        /// Gets or sets the fee schedule id
        /// </summary>
        [ColumnMapping("FeeSchedCategoryId"), KeyColumn]
        public short FeeScheduleId
        {
            get { return _categoryId; }
            set
            {
                if (_categoryId != value)
                {
                    // Changing the key is flagged apart from Dirty, so a save can tell a moved key
                    // from a plain update.
                    KeyValueChanged = true;
                    Dirty = true;
                    _categoryId = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the fee schedule name
        /// </summary>
        [ColumnMapping("FeeName")]
        public String Name
        {
            get { return _feeName; }
            set
            {
                // Setting the same value, including null over null, leaves the record clean.
                if (_feeName != value)
                {
                    Dirty = true;
                    _feeName = value;
                }
            }
        }

        /// <summary>
        /// Gets the fee schedule display name or [unnamed] if the name is blank or null
        /// </summary>
        public String DisplayName
        {
            get
            {
                // The null test is already covered by IsNullOrWhiteSpace, so "   " and "" both
                // show as [Unnamed].
                if (Name == null || String.IsNullOrWhiteSpace(Name))
                    return "[Unnamed]";
                return Name;
            }
        }

        #endregion
        #region Static methods

        public Dictionary<Int32, FeeScheduleNamesRecord> LoadAll()
        {
            return LoadAll(true);
        }
        
        /// <summary>
        /// Instance version of s_LoadAll with the same body; it ignores this instance's own fields.
        /// </summary>
        public Dictionary<Int32, FeeScheduleNamesRecord> LoadAll(Boolean includeBlanks)
        {
            EntityCollection<FeeScheduleNamesRecord> data = EntityCollection<FeeScheduleNamesRecord>.LoadAll();
            Dictionary<Int32, FeeScheduleNamesRecord> retVal = new Dictionary<Int32, FeeScheduleNamesRecord>();
            foreach (FeeScheduleNamesRecord feeName in data)
                retVal.Add(feeName.FeeScheduleId, feeName);

            //Fill in blank entries
            if (includeBlanks)
            {
                // Pads ids 1 to 999 with unsaved records whose name is empty, so callers get a
                // full range; stored ids outside that range are kept as loaded, not trimmed.
                for (Int32 i = 1; i <= 999; ++i)
                {
                    if (!retVal.ContainsKey(i))
                    {
                        FeeScheduleNamesRecord record = new FeeScheduleNamesRecord();
                        // Setting the id flags the new record as dirty with a changed key, so
                        // saving the padded entries would insert them.
                        record.FeeScheduleId = (Int16)i;
                        record.Name = String.Empty;
                        retVal.Add(i, record);
                    }
                }
            }
            else
            {
                //Remove the null entries
                List<Int32> removeList = new List<Int32>();
                foreach (Int32 key in retVal.Keys)
                {
                    if (String.IsNullOrWhiteSpace(retVal[key].Name))
                        removeList.Add(key);
                }
                foreach (Int32 i in removeList)
                    retVal.Remove(i);
            }
            return retVal;
        }

        /// <summary>
        /// Loads all fee schedule, filling in blanks for missing ids
        /// </summary>
        /// <returns></returns>
        public static Dictionary<Int32, FeeScheduleNamesRecord> s_LoadAll()
        {
            // Padded form, which GetNextBlankIndex relies on to see every id from 1 to 999.
            return s_LoadAll(true);
        }

        /// <summary>
        /// Loads all fee schedule names with option to include or reject blanks.
        /// </summary>
        /// <returns></returns>
        public static Dictionary<Int32, FeeScheduleNamesRecord> s_LoadAll(Boolean includeBlanks)
        {
            EntityCollection<FeeScheduleNamesRecord> data = EntityCollection<FeeScheduleNamesRecord>.LoadAll();
            Dictionary<Int32, FeeScheduleNamesRecord> retVal = new Dictionary<Int32, FeeScheduleNamesRecord>();
            foreach (FeeScheduleNamesRecord feeName in data)
                retVal.Add(feeName.FeeScheduleId, feeName);

            //Fill in blank entries
            if (includeBlanks)
            {
                // Same padding as the instance LoadAll; keep the two in step if the range changes.
                for (Int32 i = 1; i <= 999; ++i)
                {
                    if (!retVal.ContainsKey(i))
                    {
                        FeeScheduleNamesRecord record = new FeeScheduleNamesRecord();
                        record.FeeScheduleId = (Int16)i;
                        record.Name = String.Empty;
                        retVal.Add(i, record);
                    }
                }
            }
            else
            {
                //Remove the null entries
                List<Int32> removeList = new List<Int32>();
                foreach (Int32 key in retVal.Keys)
                {
                    if (String.IsNullOrWhiteSpace(retVal[key].Name))
                        removeList.Add(key);
                }
                foreach (Int32 i in removeList)
                    retVal.Remove(i);
            }
            return retVal;
        }

        /// <summary>
        /// Check for a fee schedule name in the database
        /// </summary>
        /// <param name="scheduleID">Schedule ID to check</param>
        /// <returns>True if a fee schedule name exists</returns>
        public static Boolean HasName(Int32 scheduleID)
        {
            return HasName(scheduleID, null);
        }

        /// <summary>
        /// Check for a fee schedule name in the database
        /// </summary>
        /// <param name="scheduleID">Schedule ID to check</param>
        /// <param name="con">Connection object to run the query</param>
        /// <returns>True if a fee schedule name exists</returns>
        public static Boolean HasName(Int32 scheduleID, Connection con)
        {
            Boolean ourConnection = false;

            //See if we have an open connection.  If not, we need to open one so we can close it
            if (con == null)
            {
                ourConnection = true;
                Manager m = new Manager();
                con = m.CreateConnection();

            }

            // A row with an empty name does not count as named, but one holding only spaces does,
            // unlike DisplayName.
            string sql = $"select count(*) from admin.feeschedulenames where feeschedcategoryid={scheduleID} and feename != ''";
            // The cast assumes the scalar comes back as Int32; a provider returning another
            // numeric type would make it throw.
            Boolean retVal = ((Int32)con.ExecuteSQLScalarQuery(sql)) > 0;

            //See if we have an open connection.  If not, we need to open one so we can close it
            if (ourConnection)
            {
                // A connection is closed only when this method opened it; a caller's connection
                // stays open for further checks.
                con.Close();
                con.Dispose();
            }
            return retVal;
        }

        /// <summary>
        /// Check to see if the schedule is used to feeschedule
        /// </summary>
        /// <param name="scheduleID">Schedule ID to check</param>
        /// <returns>True if a fee schedule exists in fees</returns>
        public static Boolean HasFees(Int32 scheduleID)
        {
            return HasFees(scheduleID, null);
        }

        /// <summary>
        /// Check to see if the schedule is used to feeschedule
        /// </summary>
        /// <param name="scheduleID">Schedule ID to check</param>
        /// <param name="con">Connection object to run the query</param>
        /// <returns>True if a fee schedule exists in fees</returns>
        public static Boolean HasFees(Int32 scheduleID, Connection con)
        {
            Boolean ourConnection = false;

            //See if we have an open connection.  If not, we need to open one so we can close it
            if (con == null)
            {
                ourConnection = true;
                Manager m = new Manager();
                con = m.CreateConnection();

            }

            // Only amounts above zero count, so a schedule whose fee rows are all zero is still
            // treated as having no fees.
            string sql = $"select count(*) from admin.feeschedule where feeschedcategoryid={scheduleID} and amt > 0.00";
            Boolean retVal = ((Int32)con.ExecuteSQLScalarQuery(sql)) > 0;

            //See if we have an open connection.  If not, we need to open one so we can close it
            if (ourConnection)
            {
                con.Close();
                con.Dispose();
            }
            return retVal;
        }

        /// <summary>
        /// Check to see if the passed schedule has any attachments 
        /// </summary>
        /// <param name="scheduleID">Schedule id</param>
        /// <returns></returns>
        public static Boolean HasAttachments(Int32 scheduleID)
        {
            return HasAttachments(scheduleID, null);
        }
        /// <summary>
        /// Check to see if the passed schedule has any attachments
        /// </summary>
        /// <param name="scheduleID">Schedule id</param>
        /// <param name="con">Connection object to use for query</param>
        /// <returns></returns>
        public static Boolean HasAttachments(Int32 scheduleID, Connection con)
        {
            Boolean returnValue = false;
            Boolean ourConnection = false;

            //See if we have an open connection.  If not, we need to open one so we can close it
            if (con == null)
            {
                Manager m = new Manager();
                con = m.CreateConnection();
                ourConnection = true;
            }

            // Short-circuits, so later queries run only while earlier ones find nothing.
            if (HasPatientAttachments(scheduleID, con) || HasProviderAttachments(scheduleID, con) ||
                HasInsuranceAttachments(scheduleID, con))
            {
                returnValue = true;
            }

            //See if we have an open connection.  If not, we need to open one so we can close it
            if (ourConnection)
            {
                con.Close();
                con.Dispose();
            }
            return returnValue;
        }

        public static Boolean HasPatientAttachments(Int32 scheduleID)
        {
            return HasPatientAttachments(scheduleID, null);
        }

        public static Boolean HasPatientAttachments(Int32 scheduleID, Connection con)
        {
            Boolean ourConnection = false;

            //See if we have an open connection.  If not, we need to open one so we can close it
            if (con == null)
            {
                Manager m = new Manager();
                con = m.CreateConnection();
                ourConnection = true;
            }
            string sql = $"select count(*) from admin.patient where feesched={scheduleID}";
            Boolean retVal = ((Int32)con.ExecuteSQLScalarQuery(sql)) > 0;

            //See if we have an open connection.  If not, we need to open one so we can close it
            if (ourConnection)
            {
                con.Close();
                con.Dispose();
            }
            return retVal;
        }

        public static Boolean HasProviderAttachments(Int32 scheduleID)
        {
            return HasProviderAttachments(scheduleID,null);
        }

        public static Boolean HasProviderAttachments(Int32 scheduleID, Connection con)
        {
            Boolean ourConnection = false;

            //See if we have an open connection.  If not, we need to open one so we can close it
            if (con == null)
            {
                Manager m = new Manager();
                con = m.CreateConnection();
                ourConnection = true;
            }
            // Provider rows store the schedule one lower than the category id, e.g. category 5 is
            // stored as feesched 4 in rsc, while patient and inscarrier use the id as is.
            string sql = $"select count(*) from admin.rsc where feesched={scheduleID - 1}";
            Boolean retVal = ((Int32)con.ExecuteSQLScalarQuery(sql)) > 0;

            //See if we have an open connection.  If not, we need to open one so we can close it
            if (ourConnection)
            {
                con.Close();
                con.Dispose();
            }
            return retVal;
        }

        public static Boolean HasInsuranceAttachments(Int32 scheduleID)
        {
            return HasInsuranceAttachments(scheduleID, null);
        }

        public static Boolean HasInsuranceAttachments(Int32 scheduleID, Connection con)
        {
            Boolean ourConnection = false;

            //See if we have an open connection.  If not, we need to open one so we can close it
            if (con == null)
            {
                Manager m = new Manager();
                con = m.CreateConnection();
                ourConnection = true;
            }

            string sql = $"select count(*) from admin.inscarrier where feesched={scheduleID}";
            Boolean retVal = ((Int32)con.ExecuteSQLScalarQuery(sql)) > 0;

            //See if we have an open connection.  If not, we need to open one so we can close it
            if (ourConnection)
            {
                con.Close();
                con.Dispose();
            }
            return retVal;
        }

        /// <summary>
        /// Determine if a specific index in the feeschedule is blank
        /// </summary>
        /// <param name="scheduleID">Schedule ID</param>
        /// <returns>True if blank, False otherwise</returns>
        public static Boolean IsBlank(Int32 scheduleID)
        {
            return IsBlank(scheduleID,null);
        }


        /// <summary>
        /// Determine if a specific index in the feeschedule is blank
        /// </summary>
        /// <param name="scheduleID">Schedule ID</param>
        /// <param name="con">Connection to use for check</param>
        /// <returns>True if blank, False otherwise</returns>
        public static Boolean IsBlank(Int32 scheduleID, Connection con)
        {
            Boolean retVal = true;
            Boolean ourConnection = false;

            //See if we have an open connection.  If not, we need to open one so we can close it
            if (con == null)
            {
                Manager m = new Manager();
                con = m.CreateConnection();
                ourConnection = true;
            }

            if(HasName(scheduleID,con))
            {
                //If anything has a name, we are not blank
                retVal = false;
            }
            else
            {
                // A nameless slot still counts as taken when fees or attachments point at it,
                // because nothing in the database stops that.
                if(HasFees(scheduleID,con) || HasAttachments(scheduleID,con))
                {
                    //Since we already checked for a name above, this means that something is
                    //wrong with the database.  Something is attached to the schedule with no name.
                    //THe error would be that something was attached without the name being
                    //entered, but since there is no database constraint on the fee schedule, we have
                    //to check here.
                    retVal = false;
                }
            }

            //See if we have an open connection.  If not, we need to open one so we can close it
            if(ourConnection)
            {
                con.Close();
                con.Dispose();
            }
            return retVal;
        }

        /// <summary>
        /// Get the next blank fee schedule slot
        /// </summary>
        /// <returns>Next available fee schedule or 0 if none available</returns>
        public static Int32 GetNextBlankIndex()
        {
            return GetNextBlankIndex(null);
        }
        /// <summary>
        /// Get the next blank fee schedule slot
        /// </summary>
        /// <param name="con">Connection object</param>
        /// <returns>Next available fee schedule or 0 if none available</returns>
        public static Int32 GetNextBlankIndex(Connection con)
        {
            // Returns 0 when no slot is free, which is never a padded id since padding starts at
            // 1.
            Boolean ourConnection = false;
            Int32 returnValue = 0;


            //See if we have an open connection.  If not, we need to open one so we can close it
            if (con == null)
            {
                Manager m = new Manager();
                con = m.CreateConnection();
                ourConnection = true;
            }

            // Loaded through the padded static form, which opens its own access rather than using
            // con.
            Dictionary<Int32, FeeScheduleNamesRecord> unl = 
              FeeScheduleNamesRecord.s_LoadAll(true);

            //Query from the feeschedule table of all fee schedules that don't return null.
            //Requested by customer, since they have fee schedule amounts in fee schedule
            //default with names and some without the names
            string feeSQL =
              "SELECT DISTINCT( feeschedcategoryid) FROM admin.feeschedule WHERE amt>0";
            // Ids with positive fee amounts are taken even without a name.
            List<Object> feeObj = con.ExecuteSQLQuerySelect(feeSQL);

            // Run the query and get the next blank index, storing it in the returnValue
            returnValue = QueryForNextBlankIndex(con, returnValue, unl, feeObj);


            //See if we have an open connection.  If not, we need to open one so we can close it
            if (ourConnection)
            {
                con.Close();
                con.Dispose();
            }
            return returnValue;
        }

        /// <summary>
        /// Query for the next available blank index from the fee schedule name table
        /// </summary>
        /// <param name="con">Connection object to run the query</param>
        /// <param name="returnValue">Value to return if none available</param>
        /// <param name="unl">FeeScheduleNames dictionary from database object</param>
        /// <param name="feeObj">List of fee schedule categories from admin.Fee tables</param>
        /// <returns>Next available index or the passed value if none available</returns>
        private static Int32 QueryForNextBlankIndex(Connection con, Int32 returnValue,
          Dictionary<Int32, FeeScheduleNamesRecord> unl, List<Object> feeObj)
        {
            //From the admin.feeSchedulename table, find the entries with names of ''
            foreach (FeeScheduleNamesRecord rec in unl.Values)
            {
                //Make sure the record is empty and is not in the fee schedule table has is
                //non-zero value
                if (rec.Name == String.Empty && feeObj.Contains(rec.FeeScheduleId) == false)
                {
                    // Same off-by-one as HasProviderAttachments: rsc holds the category id minus
                    // one.
                    string rscSQL = $"select count(*) from admin.rsc where feesched={rec.FeeScheduleId - 1}";
                    if (((Int32)con.ExecuteSQLScalarQuery(rscSQL)) <= 0)
                    {
                        string patientSQL = $"select count(*) from admin.patient where feesched={rec.FeeScheduleId}";
                        if (((Int32)con.ExecuteSQLScalarQuery(patientSQL)) <= 0)
                        {
                            string inscarrierSQL = $"select count(*) from admin.inscarrier where feesched={rec.FeeScheduleId}";
                            if (((Int32)con.ExecuteSQLScalarQuery(inscarrierSQL)) <= 0)
                            {
                                //Welp, we've done all the checking, we're free!
                                returnValue = rec.FeeScheduleId;
                                // The first free record wins, and order follows the dictionary,
                                // which is load order then padding, not necessarily lowest id.
                                break;
                            }
                        }
                    }
                }   // if record is blank and not in feeschedule db table
            }   // foreach record in fee schedule names table from db
            return returnValue;
        }

        #endregion

      #region IComparable<FeeScheduleNamesRecord> Members

      /// <summary>
      /// Orders by FeeScheduleId only; records with the same id compare equal whatever their names.
      /// </summary>
      int IComparable<FeeScheduleNamesRecord>.CompareTo(FeeScheduleNamesRecord other)
      {
        // Throws on a null other, since other is dereferenced without a check.
        int returnValue = 0;

        if (FeeScheduleId > other.FeeScheduleId)
          returnValue = 1;
        else if (FeeScheduleId < other.FeeScheduleId)
          returnValue = -1;

        return returnValue;
      }

      #endregion
    }
}
