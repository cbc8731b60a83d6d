/*
 * Routes eDex reads and writes either through raw SQL on a connection taken from a lazily created
 * data provider, or through that provider's object methods. Every SQL helper follows one pattern:
 * it reuses this thread's saved connection if one is set, or else gets a copy from
 * GetPelneroConnection, opens it, stores it as the saved connection while it runs, and then
 * closes, disposes and clears it. So after ForceOpenConnection every later helper on that thread
 * runs on one open connection and leaves it open. The object-level methods lock on the provider
 * and wrap each returned record in a Pelnero wrapper, often tagged with its category.
 * GetPelneroConnection must have created the provider before any method that locks on it or calls
 * it directly. Most failures are written to the console and become empty results, zero or false.
 */
using System;
using System.Collections.Generic;
using ValtaNix.Common;
using ValtaNix.Common.Interfaces;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;
using Rallato.Common.eDexEntities;
using System.Runtime.InteropServices;
using System.Data.Common;
using Rallato.Common.Misc;

namespace eDex.DataRecords
{
    /// <summary>
    /// Static wrapper over a single data provider. It shares one optional "saved" connection per thread
    /// across the query helpers, so calls made while it is open reuse it instead of opening their own.
    /// </summary>
    public class PelneroConnection
    {
        /// <summary>
        /// Passed with _username to DataManager.Create only while the provider is still unset, so a
        /// later change to either has no effect once the provider exists.
        /// </summary>
        private static string _password = string.Empty;
        private static string _username = "dtxuser";

        /// <summary>
        /// Created lazily by GetPelneroConnection. Methods that lock on it throw if it is still
        /// null, and in most helpers that exception is caught and logged.
        /// </summary>
        private static IRallatoDataProvider _rallatoManager;
        /// <summary>
        /// Each thread sees its own copy, starting at null, so a connection saved on one thread is
        /// never reused by a helper running on another thread.
        /// </summary>
        [ThreadStatic]
        private static System.Data.Common.DbConnection _savedConnection;

        /// <summary>
        /// Called once per row by ExecuteSelect; returning null drops that row from the result
        /// instead of failing the query.
        /// </summary>
        public delegate IRoloListDisplayable ConvertToItem(DbDataReader reader);
        /// <summary>
        /// Called by ExecuteSingleSelect on the first row only, and its return value becomes that
        /// method's result.
        /// </summary>
        public delegate bool PopulateFromReader(DbDataReader reader);

        [DllImport("RALLATO32.dll")]
        internal static extern void RALLATO_InitializeDB();

        /// <summary>
        /// Returns null when the API cannot be initialised; callers that open the result do not
        /// check for null. Each call asks the provider for a new command and returns a copy of that
        /// command's connection.
        /// </summary>
        public static DbConnection GetPelneroConnection()
        {
            // The provider is created on the first successful call only; when InitializeAPI fails
            // the field stays null, so the next call tries again.
            if (_rallatoManager == null)
            {
                if (Common.RallatoApiWrapper.InitializeAPI())
                    _rallatoManager = DataManager.Create(_username, _password);
                else
                    return null;
            }

            // A new command is created on each call just to reach the provider's connection, which
            // is then compared by reference with this thread's saved connection.
            System.Data.Common.DbConnection connection = (System.Data.Common.DbConnection)_rallatoManager.CreateCommand().Connection;
            // Rallato.Persist hands out its one connection, open, and the provider's loads read through it:
            // the helpers here get a closed copy of it, which they open and close themselves.
            if (connection != _savedConnection)
                return (System.Data.Common.DbConnection)((ICloneable)connection).Clone();
            // Reached only when the provider's connection is the very object saved for this
            // thread, so the caller shares it instead of getting a copy.
            return connection;
        }

        /// <summary>
        /// Returns true only if a fresh connection opens without throwing, and closes it again in
        /// either case.
        /// </summary>
        public static bool TestPelneroConnection()
        {
            bool result = true;
            System.Data.Common.DbConnection conn = GetPelneroConnection();

            try
            {
                // If GetPelneroConnection returned null, this call throws and is caught below, so
                // the result is false and the finally block skips Close.
                conn.Open();
            }
            catch (System.Exception ex)
            {
                result = false;
                Console.WriteLine(ex.Message);
            }
            finally
            {
                if (conn != null)
                    conn.Close();
            }
            return result;
        }

        /// <summary>
        /// Handles connection closings and disposing of connection.
        /// </summary>
        static void SafeCloseAndDispose(System.Data.Common.DbConnection con)
        {
            // The connection is always closed. The check calls GetPelneroConnection again, and a
            // fresh clone is a new object that never equals con, so con is disposed; disposal is
            // skipped only when the provider hands back con itself.
            con.Close();
            if ( con != GetPelneroConnection())
                con.Dispose();
        }

        /// <summary>
        /// Runs the passed query and converts each row read through the callback.
        /// </summary>
        /// <param name="selectString">A SELECT query string specifying the table and columns being requested.</param>
        /// <returns>Returns the items created from the rows read</returns>
        public static List<IRoloListDisplayable> ExecuteSelect(string selectString, Rallato.Common.eDexEntities.IContactCategoryDisplayable ctype, PelneroConnection.ConvertToItem callback)
        {
            // Returned in every case. Rows converted before a read error stay in it, and it is
            // empty when the connection cannot be opened.
            List<IRoloListDisplayable> contacts = new List<IRoloListDisplayable>();
            try
            {
                System.Data.Common.DbConnection connection;
                bool closeconnection = false;
                // closeconnection is true when the connection belongs to an outer caller. For
                // example, after ForceOpenConnection it is true, and this call leaves the
                // connection open and saved.
                if (_savedConnection != null)
                {
                    connection = _savedConnection;
                    closeconnection = true;
                }
                else
                {
                    // Storing the new connection as saved while the reader runs means a callback
                    // that calls another helper on this thread reuses this same open connection
                    // instead of opening a second one.
                    connection = GetPelneroConnection();
                   connection.Open();
                    _savedConnection = connection;
                }
                
                System.Data.Common.DbCommand command = connection.CreateCommand();
                command.CommandText = selectString;

                try
                {
                    System.Data.Common.DbDataReader reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        // A null from the callback skips the row. Every kept item is stamped with
                        // the requested category before it is added.
                        IRoloListDisplayable newObj = callback(reader);
                        if (newObj != null)
                        {
                            newObj.CType = ctype;
                            contacts.Add(newObj);
                        }
                    }

                    reader.Close();
                }
                catch (System.Exception ex)
                {
                    // Read and conversion errors are caught here, apart from the outer handler, so
                    // the cleanup below still runs after a failed read.
                    Console.WriteLine("RALLATO Data Error - Execute Select: " + ex.Message);
                }

                // Only a connection that this call opened is closed, disposed and cleared, so the
                // next call on this thread starts fresh.
                if (!closeconnection)
                {
                    SafeCloseAndDispose(connection);
                    _savedConnection = null;
                }
            }
            catch (System.Exception ex)
            {
                // Catches failures in getting or opening the connection, for example Open on a
                // null connection, and leaves the list empty.
                Console.WriteLine("RALLATO Data Error - Execute Select: " + ex.Message);
            }
            return contacts;
        }
        
        public static bool ExecuteSingleSelect(string selectString, PopulateFromReader callback)
        {
           // Stays false when the query returns no rows, when the callback returns false, or when
           // anything throws.
           bool wasValid = false;
           
            try
            {
                System.Data.Common.DbConnection connection;
                bool closeconnection = false;
                if (_savedConnection != null)
                {
                    connection = _savedConnection;
                    closeconnection = true;
                }
                else
                {
                    connection = GetPelneroConnection();
                    connection.Open();
                    _savedConnection = connection;
                }

                System.Data.Common.DbCommand command = connection.CreateCommand();
                command.CommandText = selectString;

                try
                {
                    System.Data.Common.DbDataReader reader = command.ExecuteReader();

                    // Only the first row is used, and any further rows are ignored.
                    if (reader.Read())
                    {
                        wasValid = callback(reader);
                    }

                    reader.Close();
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine("RALLATO Connect - Data read error: " + ex.Message);
                }

                if (!closeconnection)
                {
                    SafeCloseAndDispose(connection);
                    _savedConnection = null;
                }
            }
            catch (System.Exception ex)
            {
               System.Console.WriteLine("RALLATO Connect - Data read error: " + ex.Message);
            }

            return wasValid;
        }

        public static System.Int32 ExecuteScalar(string queryText)
        {
            // Stays 0 on any error, so a stored 0 and a failed query give the same result.
            Int32 result = 0;

            try
            {
                System.Data.Common.DbConnection connection;
                bool closeconnection = false;

                if (_savedConnection != null)
                {
                    connection = _savedConnection;
                    closeconnection = true;
                }
                else
                {
                    connection = GetPelneroConnection();
                    connection.Open();
                    _savedConnection = connection;
                }

                System.Data.Common.DbCommand command = connection.CreateCommand();
                command.CommandText = queryText;
                // The cast unboxes directly, so only a boxed Int32 succeeds. A null from an empty
                // result, a DBNull or a wider integer type throws instead, and the handler below
                // turns that into 0.
                result = (System.Int32)command.ExecuteScalar();

                if (!closeconnection)
                {
                    SafeCloseAndDispose(connection);
                    _savedConnection = null;
                }

            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("RALLATO Connect - Scalar Error: " + ex.Message);
            }
            return result;
        }

        /// <summary>
        /// The caller's dictionary keys choose which columns to read, and the first row overwrites
        /// their values. For example, {"name": "", "age": 0} with the row name "A" and age NULL
        /// becomes name "A" with age left at 0. Returns true only if a row was read without error.
        /// </summary>
        public static bool ExecuteSingleResultQuery(string queryText, ref Dictionary<string, object> resultset)
        {
            bool retval = false;
            System.Data.Common.DbConnection connection;
            System.Data.Common.DbDataReader reader = null;

            try
            {
                // Serialises this query with every other method that locks on the provider.
                lock (_rallatoManager)
                {
                    bool closeconnection = false;
                    if (_savedConnection != null)
                    {
                        connection = _savedConnection;
                        closeconnection = true;
                    }
                    else
                    {
                        connection = GetPelneroConnection();
                        connection.Open();
                        _savedConnection = connection;
                    }

                    System.Data.Common.DbCommand command = connection.CreateCommand();
                    command.CommandText = queryText;

                    try
                    {
                        lock (connection)
                        {
                            // We have to be read only since we are multithreaded with a single connection object
                            reader = command.ExecuteReader();

                            // The keys are copied first because assigning resultset[key] while
                            // enumerating resultset.Keys would invalidate the enumerator.
                            List<string> keys = new List<string>();
                            foreach (string key in resultset.Keys)
                                keys.Add(key);

                            if (reader.Read())
                            {
                                // A key that does not name a column makes the reader indexer
                                // throw. That is caught below with the result false, and any
                                // values assigned before it stay in the dictionary.
                                foreach (string key in keys)
                                    if (reader[key] != System.DBNull.Value)
                                        resultset[key] = reader[key];

                                retval = true;
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        System.Console.WriteLine("RALLATO Connect - Single Result Query error: " + ex.Message + "\n" + queryText);
                    }
                    finally
                    {
                        // Only close the local one, not the saved
                        if (reader != null)
                        {
                            // Runs in the finally block, so the reader is released even when
                            // reading throws.
                            reader.Close();
                            reader.Dispose();
                        }
                    }

                    if (!closeconnection)
                    {
                        SafeCloseAndDispose(connection);
                        _savedConnection = null;
                    }
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("RALLATO Connect - Single Result Query error: " + ex.Message);
                retval = false;
            }
            return retval;
        }

        // First dimension is the row, second dimension is the list of columns from that row. objects are returned based on their native C# type
        public static List<object> ExecuteMultipleResultQuery(string queryText)
        {
            // Each element is a List<object> holding one row's column values in column order. For
            // example, the row (5, NULL, "x") becomes [5, null, "x"]. On a read error the rows
            // gathered so far are still returned.
            List<object> retlist = new List<object>();
            System.Data.Common.DbConnection connection;
            System.Data.Common.DbDataReader reader = null;

            try
            {
                bool closeconnection = false;
                if (_savedConnection != null)
                {
                    connection = _savedConnection;
                    closeconnection = true;
                }
                else
                {
                    connection = GetPelneroConnection();
                    connection.Open();
                    _savedConnection = connection;
                }

                System.Data.Common.DbCommand command = connection.CreateCommand();
                command.CommandText = queryText;

                try
                {
                    reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        List<object> curcolumns = new List<object>();

                        // DBNull is turned into a plain null so callers can test values with a
                        // null check.
                        for (int ix = 0; ix < reader.FieldCount; ix++)
                        {
                            curcolumns.Add(reader[ix] != System.DBNull.Value ? reader[ix] : null);
                        }

                        retlist.Add(curcolumns);
                    }
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine("RALLATO Connect - Multiple Result Query Error: " + ex.Message);
                }
                finally
                {
                    // Only close the local one, not the saved
                    if (reader != null)
                    {
                        reader.Close();
                        reader.Dispose();
                    }
                }

                if (!closeconnection)
                {
                    SafeCloseAndDispose(connection);
                    _savedConnection = null;
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("RALLATO Connect - Multiple Result Query Error: " + ex.Message);
            }

            return retlist;
        }

        public static bool ExecuteNonQueryStatement(string statement, List<DbParameter> paramList = null)
        {
            // Becomes true only when ExecuteNonQuery does not throw; the number of affected rows
            // is not checked, so a statement that matches no row still gives true.
            bool retval = false;

            try
            {
                System.Data.Common.DbConnection connection;

                bool closeconnection = false;

                if (_savedConnection != null)
                {
                    connection = _savedConnection;
                    closeconnection = true;
                }
                else
                {
                    connection = GetPelneroConnection();
                    connection.Open();
                    _savedConnection = connection;
                }

                System.Data.Common.DbCommand command = connection.CreateCommand();
                command.CommandText = statement;

                // The caller's parameter objects are added to this command in list order. A null
                // list means the statement runs with no parameters.
                if (paramList != null)
                    command.Parameters.AddRange(paramList.ToArray());

                try
                {
                    command.ExecuteNonQuery();
                    retval = true;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine("RALLATO Connect - Multiple Result Query Error: " + ex.Message);
                }

                if (!closeconnection)
                {
                    SafeCloseAndDispose(connection);
                    _savedConnection = null;
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("RALLATO Connect - Multiple Result Query Error: " + ex.Message);
            }

            return retval;
        }

        public static DbDataReader ExecStoredProc(string procName)
        {
            // A null or empty name skips this check and produces "CALL admin.()". Otherwise the
            // name must start with a letter or underscore and hold only letters, digits and
            // underscores: "get_list1" passes, while "1abc" or "a;b" throw ArgumentException.
            if (!string.IsNullOrEmpty(procName) && !System.Text.RegularExpressions.Regex.IsMatch(procName, @"^[A-Za-z_][A-Za-z0-9_]*$"))
                throw new ArgumentException("Invalid stored procedure name", "procName");

            // This connection is neither stored as saved nor closed here, and the returned reader
            // stays bound to it.
            DbConnection connection = GetPelneroConnection();
            connection.Open();

            DbCommand command = connection.CreateCommand();

            command.CommandText = string.Format("CALL admin.{0}()", procName);
            return command.ExecuteReader();
        }

        public static void AddOfficeJournalEntry(
                                                string patGUID,
                                                byte contactType,
                                                string providerId,
                                                DateTime contactDate,
                                                string contactDescription,
                                                string inputNoteText)
        {
            // A null note is stored as an empty string.
            string noteText = inputNoteText ?? string.Empty;
            try
            {
                lock (_rallatoManager)
                {
                    // The byte is cast straight to the enum, so any value from 0 to 255 is passed
                    // on whether or not it is a named member.
                    IRallatoPatient pat = _rallatoManager.GetPatientByGuid(patGUID);

                    pat.AddOfficeJournalEntry(
                                    (Rallato.Common.Contacts.EOfficeJournalTypes)contactType,
                                    providerId,
                                    contactDate,
                                    contactDescription,
                                    noteText);
                }
            }
            catch (System.Exception ex)
            {
                // Any failure, including the lock throwing because the provider is unset, is shown
                // to the user in a message box as well as written to the console.
                System.Windows.Forms.MessageBox.Show(
                             "An error occurred writing to the patients Office Journal", "eDex");
                System.Console.WriteLine("An error occurred writing to the patients Office Journal: " + ex.Message + "\r\n" + patGUID);
            }
        }

        /// <summary>
        /// Rows are added to the caller's table, and the result is true only when the fill
        /// completes.
        /// </summary>
        internal static bool FillDataTableQuery(string selstring, ref DataTable dt)
        {
            System.Data.Common.DbConnection connection;
            OdbcDataAdapter odbcadapt;
            bool retval = false;

            try
            {
                bool closeconnection = false;
                if (_savedConnection != null)
                {
                    connection = _savedConnection;
                    closeconnection = true;
                }
                else
                {
                    connection = GetPelneroConnection();
                    connection.Open();
                    _savedConnection = connection;
                }

                System.Data.Common.DbCommand command = connection.CreateCommand();
                command.CommandText = selstring;

                // The cast works only when the provider's command is an OdbcCommand; any other
                // type throws, the outer handler catches it, and the result is false.
                odbcadapt = new OdbcDataAdapter((OdbcCommand)command);

                try
                {
                    // BeginLoadData suspends notifications, index upkeep and constraints while
                    // Fill runs. EndLoadData switches them back on and can throw a
                    // ConstraintException, which is caught below with the result false.
                    dt.BeginInit();
                    dt.BeginLoadData();
                    odbcadapt.Fill(dt);
                    dt.EndLoadData();
                    dt.EndInit();

                    retval = true;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine("RALLATO Connect - Data Table Result Query Error: " + ex.Message);
                }

                if (!closeconnection)
                {
                    SafeCloseAndDispose(connection);
                    _savedConnection = null;
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("RALLATO Connect - Data Table Result Query Error: " + ex.Message);
            }
            return retval;
        }

        public static void ForceOpenConnection()
        {
            // Does nothing if a connection is already saved. None of the helpers close or clear a
            // connection stored this way, so it stays open for this thread.
            if (_savedConnection == null)
            {
                _savedConnection = GetPelneroConnection();
                _savedConnection.Open();
            }
        }

        internal static bool ValidateDataTablesPresent()
        {
            bool retval = true;
            // Called only to make sure the provider exists, so its returned connection is ignored.
            GetPelneroConnection();

            // Uses the provider's own open and close calls rather than the saved-connection
            // pattern used by the helpers.
            _rallatoManager.OpenConnection();
            IDbCommand comm = _rallatoManager.CreateCommand();

            try
            {
                // Only Prepare is called, so no rows are read, and the result is false only when
                // preparing this statement throws.
                comm.CommandText = "select * from admin.edex_notes";
                comm.Prepare();
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("An error occurred validating the eDex database - " + ex.Message);
                retval = false;
            }
            finally
            {
                comm.Dispose();
                _rallatoManager.CloseConnection();
            }

            return retval;
        }

        public static List<IRoloListDisplayable> LoadAllPelneroDataObjectsByCategory(Rallato.POAssist.eDexEntities.ContactCategory ct)
        {
            List<IRoloListDisplayable> retlist = new List<IRoloListDisplayable>();

            try
            {
                lock (_rallatoManager)
                {
                    // The reserved type picks which provider loader runs and which wrapper each
                    // record gets.
                    switch (ct.ReserveType)
                    {
                        case ECategoryReservedType.CustomContact:                        
                        case ECategoryReservedType.EmergencyContacts:
                        case ECategoryReservedType.Pharmacies:
                        case ECategoryReservedType.PrimaryCarePhysicians:
                        {
                            // Contacts are looked up by the category's own id.
                            foreach (IRallatoContact cdx in _rallatoManager.GetAllContactsByCategoryID(ct.ContactCategoryId))
                            {
                                PelneroEDexContact cont = new PelneroEDexContact(cdx);
                                cont.CType = ct;
                                retlist.Add(cont);
                            }

                            break;
                        }
                        case ECategoryReservedType.ActivePatient:
                        case ECategoryReservedType.NonPatientPatient:
                        case ECategoryReservedType.InactivePatient:
                        case ECategoryReservedType.ArchivedPatient:
                        {
                            // The category id is passed as the status argument of this loader.
                            foreach (IRallatoPatient pdx in _rallatoManager.GetAllPatientsByStatus(ct.ContactCategoryId))
                            {
                                PelneroPatient pat = new PelneroPatient(pdx);
                                pat.CType = ct;
                                retlist.Add(pat);
                            }

                            break;
                        }
                        case ECategoryReservedType.Employers:
                        {
                            foreach (IRallatoEmployer edx in _rallatoManager.LoadAll<IRallatoEmployer>())
                            {
                                PelneroEmployer emp = new PelneroEmployer(edx);
                                emp.CType = ct;
                                retlist.Add(emp);
                            }

                            break;
                        }
                        case ECategoryReservedType.InsuranceCarriers:
                        {
                            foreach (IRallatoInsurance idx in _rallatoManager.LoadAll<IRallatoInsurance>())
                            {
                                PelneroInsCarrier ins = new PelneroInsCarrier(idx);
                                ins.CType = ct;
                                retlist.Add(ins);
                            }

                            break;
                        }
                        case ECategoryReservedType.Lab:
                        {
                            foreach (IRallatoLab ldx in _rallatoManager.LoadAll<IRallatoLab>())
                            {
                                PelneroLab lab = new PelneroLab(ldx);
                                lab.CType = ct;
                                retlist.Add(lab);
                            }

                            break;
                        }
                        case ECategoryReservedType.Staff:
                        {
                            foreach (IRallatoStaff stdx in _rallatoManager.LoadAll<IRallatoStaff>())
                            {
                                PelneroStaff stf = new PelneroStaff(stdx);
                                stf.CType = ct;
                                retlist.Add(stf);
                            }

                            break;
                        }
                        case ECategoryReservedType.Provider:
                        {
                            foreach (IRallatoProvider idx in _rallatoManager.LoadAll<IRallatoProvider>())
                            {
                                PelneroProvider prv = new PelneroProvider(idx);
                                prv.CType = ct;
                                retlist.Add(prv);
                            }

                            break;
                        }
                        case ECategoryReservedType.ReferredTo:
                        case ECategoryReservedType.ReferredFrom:
                        case ECategoryReservedType.ReferredByPatient:
                        {
                            // ReferredTo maps to 2, ReferredFrom maps to 1, and ReferredByPatient
                            // maps to 0. Each value is compared below with the integer value of
                            // every referral's type, so a ReferredFrom category keeps only the
                            // referrals whose type value is 1.
                            int reftype = ct.ReserveType == ECategoryReservedType.ReferredTo ? 2 : ct.ReserveType == ECategoryReservedType.ReferredFrom ? 1 : 0;
                            foreach (IRallatoReferral rdx in _rallatoManager.LoadAll<IRallatoReferral>())
                            {
                                if ( (int)rdx.ReferralType == reftype)
                                {
                                    // Every matching branch builds the same PelneroReferredFrom
                                    // wrapper, so the referral type only decides whether the
                                    // record is included.
                                    switch (rdx.ReferralType)
                                    {
                                        case Rallato.Common.Referral.EReferralType.ByOther:
                                        {
                                            PelneroReferredFrom refby = new PelneroReferredFrom(rdx); // we don't care which object it is
                                            refby.CType = ct;
                                            retlist.Add(refby);
                                            break;
                                        }
                                        case Rallato.Common.Referral.EReferralType.To:
                                        {
                                            PelneroReferredFrom refby = new PelneroReferredFrom(rdx); // we don't care which object it is
                                            refby.CType = ct;
                                            retlist.Add(refby);
                                            break;
                                        }
                                        case Rallato.Common.Referral.EReferralType.ByPatient:
                                        {
                                            PelneroReferredFrom refby = new PelneroReferredFrom(rdx); // we don't care which object it is
                                            refby.CType = ct;
                                            retlist.Add(refby);
                                            break;
                                        }
                                    }
                                }
                            }

                            break;
                        }
                        // An unknown reserve type throws here. The handler below catches it, so
                        // the method writes the message and returns the list, which is still
                        // empty.
                        default:
                        {
                            //Critical startup error.  Cannot continue.
                            throw new System.Exception("Invalid category start setting - closing");
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Also catches the lock throwing when the provider is unset. Any items added
                // before a failure are still returned.
                System.Console.WriteLine("An error occurred loading data, of type " + ct.Description + ", from Pelnero: " + ex.Message);
            }
            
            return retlist;
        }

        /// <summary>
        /// Refreshes a wrapper in place from the provider, choosing a lookup by the wrapper's
        /// runtime type. The key must be a string for patients, providers and staff and an int for
        /// employers, insurance, referrals and contacts. A key of the wrong type throws
        /// InvalidCastException, and nothing here catches it.
        /// </summary>
        internal static void LoadPelneroDataObj(object updateMe, object key)
        {
            lock (_rallatoManager)
            {
                // An is test also matches subclasses, so the first matching branch in this order
                // wins. An object that matches none of the branches is left unchanged.
                if (updateMe is PelneroPatient)
                {
                    IRallatoPatient pat = _rallatoManager.GetPatientByGuid((string)key);
                    (updateMe as PelneroPatient).PopulatePatient(pat);
                }
                else
                    if (updateMe is PelneroEmployer)
                    {
                        IRallatoEmployer emp = _rallatoManager.GetEmployerByID((int)key);
                        (updateMe as PelneroEmployer).PopulateEmployer(emp);
                    }
                    else
                        if (updateMe is PelneroInsCarrier)
                        {
                            IRallatoInsurance ins = _rallatoManager.GetInsuranceByID((int)key);
                            (updateMe as PelneroInsCarrier).PopulateInsurance(ins);
                        }
                        else
                            if (updateMe is PelneroReferredFrom)
                            {
                                IRallatoReferral rb = _rallatoManager.GetReferralByID((int)key);
                                (updateMe as PelneroReferredFrom).PopulateReferral(rb);
                            }
                            else
                                if (updateMe is PelneroReferredTo)
                                {
                                    IRallatoReferral rt = _rallatoManager.GetReferralByID((int)key);
                                    (updateMe as PelneroReferredTo).PopulateReferral(rt);
                                }
                                else
                                    if (updateMe is PelneroProvider)
                                    {
                                        IRallatoProvider prv = _rallatoManager.GetProviderByID((string)key);
                                        (updateMe as PelneroProvider).PopulateProvider(prv);
                                    }
                                    else
                                        if (updateMe is PelneroStaff)
                                        {
                                            IRallatoStaff stf = _rallatoManager.GetStaffByID((string)key);
                                            (updateMe as PelneroStaff).PopulateStaff(stf);
                                        }
                                        else
                                            if (updateMe is PelneroEDexContact)
                                            {
                                                IRallatoContact con = _rallatoManager.GetContactByID((int)key);
                                                (updateMe as PelneroEDexContact).PopulateContactRec(con);
                                            }
                                            else
                                                if (updateMe is PelneroEDexNoteTemplate)
                                                {
                                                    // The key is passed through ToString and
                                                    // Int32.Parse, so both 42 and "42" work, while text
                                                    // that is not an integer throws FormatException.
                                                    IRallatoNoteTemplate tmplt = _rallatoManager.GetNoteTemplateByID(Int32.Parse(key.ToString()));
                                                    (updateMe as PelneroEDexNoteTemplate).PopulateTemplate(tmplt);
                                                }
            }
        }

        internal static List<Rallato.POAssist.eDexEntities.ContactCategory> GetCategories()
        {
            List<Rallato.POAssist.eDexEntities.ContactCategory> retval = new List<Rallato.POAssist.eDexEntities.ContactCategory>();
            lock (_rallatoManager)
            {

                // One ContactCategory is built for each category the provider loads, in the order
                // the provider returns them.
                foreach (IRallatoContactCategory orig in _rallatoManager.LoadAll<IRallatoContactCategory>())
                {
                    retval.Add(new Rallato.POAssist.eDexEntities.ContactCategory(orig));
                }
            }

            return retval;
        }

        public static List<PelneroEDexNoteTemplate> GetNoteTemplates()
        {
            List<PelneroEDexNoteTemplate> retval = new List<PelneroEDexNoteTemplate>();

            lock (_rallatoManager)
            {
                // One wrapper is built for each template the provider loads, with no filtering.
                foreach (IRallatoNoteTemplate orig in _rallatoManager.LoadAll<IRallatoNoteTemplate>())
                {
                    retval.Add(new PelneroEDexNoteTemplate(orig));
                }
            }

            return retval;
        }

        public static List<IRoloListDisplayable> GetFamilyMembersOfGuar(int id, int excludeid)
        {
            List<IRoloListDisplayable> retval = new List<IRoloListDisplayable>();
            lock (_rallatoManager)
            {
                // Both ids are passed unchanged to the provider, and each patient it returns is
                // wrapped without a category.
                foreach (IRallatoPatient p in _rallatoManager.GetPatientListByGaurID(id, excludeid))
                    retval.Add(new PelneroPatient(p));
            }
            return retval;
        }

        public static IRallatoContactCategory GetEmptyCategoryObject()
        {
            // Unlike the list loaders, these lookups by ID 0 and the extended-note lookups below
            // do not lock on the provider.
            return _rallatoManager.GetCategoryByID(0);
        }

        public static IRallatoContact GetEmptyContactObject()
        {
            return _rallatoManager.GetContactByID(0);
        }

        public static IRallatoNoteTemplate GetEmptyTemplateObject()
        {
            return _rallatoManager.GetNoteTemplateByID(0);
        }

        public static IRallatoExtendedNote GetExtendedNote(int AttachedToID, int AttachedToType)
        {
            return _rallatoManager.GetExtendedNote(AttachedToID, AttachedToType);
        }

        public static IRallatoExtendedNote GetExtendedNoteByID(int NoteID)
        {
            return _rallatoManager.GetExtendedNoteByID(NoteID);
        }

        internal static List<IRoloListDisplayable> GetInsuredPatientList(int id)
        {
            // Each patient linked to the insurance id is wrapped without setting a category.
            List<IRoloListDisplayable> retlist = new List<IRoloListDisplayable>();
            lock (_rallatoManager)
            {
                foreach (IRallatoPatient pdx in _rallatoManager.GetAllPatientsByInsuranceID(id))
                    retlist.Add(new PelneroPatient(pdx));
            }

            return retlist;
        }

        public static List<IRoloListDisplayable> GetEmployedPatients(int id)
        {
            // Each patient the provider links to the employer id is wrapped without setting a
            // category.
            List<IRoloListDisplayable> retlist = new List<IRoloListDisplayable>();
            lock (_rallatoManager)
            {
                foreach (IRallatoPatient pdx in _rallatoManager.GetAllPatientsByEmployer(id))
                    retlist.Add(new PelneroPatient(pdx));
            }

            return retlist;
        }

        public static List<IRoloListDisplayable> GetEmployerLinkedInsurancePlans(int id)
        {
            List<IRoloListDisplayable> retlist = new List<IRoloListDisplayable>();
            lock (_rallatoManager)
            {
                // The provider's plans for the employer id are wrapped as insurance carriers
                // without setting a category.
                foreach (IRallatoInsurance idx in _rallatoManager.GetEmployerLinkedInsurancePlans(id))
                    retlist.Add(new PelneroInsCarrier(idx));
            }

            return retlist;
        }

        public static List<IRoloListDisplayable> GetProviderPatients(string id)
        {
            List<IRoloListDisplayable> retlist = new List<IRoloListDisplayable>();
            lock (_rallatoManager)
            {
                // The provider id is a string here, matching the string keys used for providers
                // elsewhere in this class.
                foreach (IRallatoPatient pdx in _rallatoManager.GetAllPatientsByProvider(id))
                    retlist.Add(new PelneroPatient(pdx));
            }
            return retlist;
        }

        public static int GetAppointmentStatusCode(int id)
        {
            lock (_rallatoManager)
            {
                // Uses the provider's own command and connection. The connection is opened only if
                // it was closed, and the finally block restores that state.
                IDbCommand comm = _rallatoManager.CreateCommand();
                ConnectionState savestate = comm.Connection.State;
                if (savestate == System.Data.ConnectionState.Closed)
                    comm.Connection.Open();

                // The id is an int, so the appended text holds only digits and possibly a minus
                // sign.
                comm.CommandText = "select status_id from admin.v_appointment where appointment_id = " + id.ToString();
                System.Data.IDataReader reader = null;

                try
                {
                    using (reader = comm.ExecuteReader())
                    {
                        // Returns the first column of the first row; the finally block still runs
                        // on that return. With no rows the loop never runs and the method returns
                        // 0.
                        while (reader.Read())
                        {
                            // A NULL status gives an empty string from ToString, and Int32.Parse
                            // then throws a FormatException that leaves this method.
                            return Int32.Parse(reader[0].ToString());
                        }
                    }
                }
                finally
                {
                    if (reader != null)
                        reader.Close();

                    // The connection is closed only if this method opened it, so a connection that
                    // was already open stays open.
                    if (savestate == System.Data.ConnectionState.Closed)
                        comm.Connection.Close();

                    comm.Dispose();
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the first characters from a string after a key and before an end delimiter.
        /// </summary>
        /// <param name="key">The characters being searched for in the string.</param>
        /// <param name="enddelim">The delimiting characters ending the search.</param>
        /// <param name="from">The source string</param>
        /// <returns>The found characters or string.empty if not found.</returns>
        public static string ExtractDataFromString(string key, string enddelim, string from)
        {
            // Worked example: key "ID=", delimiter ";" and text "A=1;ID=42;B=3". The key is found
            // at 4, so the value starts at 7. The next ";" from 7 is at 9, so the result is "42".
            // Only the first occurrence of the key is used.
            string retval = string.Empty;
            int point = from.IndexOf(key);
            if (point != -1)
            {
                point += key.Length;
                int endpoint = from.IndexOf(enddelim, point);
                // When the end delimiter is missing, the value runs to the end of the string.
                int endvalue = endpoint == -1 ? from.Length : endpoint;
                retval = from.Substring(point, endvalue - (point));
            }

            return retval;
        }

        public static void UpdateLockoutValue(long LockDelay)
        {
            // Normally a fresh closed copy, which is opened here and closed again in the finally
            // block.
            DbConnection connection = GetPelneroConnection();
            System.Data.ConnectionState savestate = connection.State;
            if (savestate == System.Data.ConnectionState.Closed)
                connection.Open();

            try
            {

                using (IDbCommand comm = connection.CreateCommand())
                {
                    // Tries an update first and inserts only when no row was affected, so the
                    // option row is created on first use and overwritten afterwards. The long is
                    // written as its digits inside quotes.
                    comm.CommandText = String.Format("Update admin.options SET optionvalue = '{0}' WHERE optionsection = 'eDex' AND optionkey = 'LockOut'", LockDelay);
                    if (comm.ExecuteNonQuery() == 0)
                    {
                        comm.CommandText = String.Format("Insert into admin.options(optionsection, optionkey, optionvalue) VALUES ('eDex','LockOut', '{0}')", LockDelay);
                        comm.ExecuteNonQuery();
                    }
                }
            }
            finally
            {
                // The connection is closed only if it was closed before, and it is not disposed
                // here.
                if (savestate == System.Data.ConnectionState.Closed)
                    connection.Close();
            }
        }

        /// <summary>
        /// Filled on the first call and then returned as the same dictionary instance, so a change
        /// a caller makes to it also changes the cached map.
        /// </summary>
        static Dictionary<int, string> _statusDEFs = null;

        public static Dictionary<int, string> GetApptStatusCodeDescriptions() //Map for codes against description
        {
            if (_statusDEFs == null)
            {
                _statusDEFs = new Dictionary<int, string>();

                lock (_rallatoManager)
                {
                    foreach (IRallatoDef_ApptStatus status in _rallatoManager.LoadAll<IRallatoDef_ApptStatus>())
                    {
                        // Add throws on a repeated status ID, and that exception leaves this
                        // method.
                        _statusDEFs.Add(status.ID, status.Description);
                    }
                }
            }

            return _statusDEFs;
        }

        internal static bool ConfirmAppointment(int apptid, int statusCode)
        {
            // These two status codes are rejected at once without touching the provider.
            if (statusCode == 0 || statusCode == 100)
                return false;

            lock (_rallatoManager)
            {
                IRallatoAppointment appt = _rallatoManager.GetAppointmentByID(apptid);
                // Returns false when the loaded appointment's id differs from the requested one.
                if (appt.Appointment_id != apptid)
                    return false;

                try
                {
                    // In an unchecked context, codes above 255 wrap when cast to byte; for
                    // example, 300 becomes 44.
                    appt.UpdateStatus((byte)statusCode);
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine("An error occurred setting appointment[" + apptid.ToString() + "] status[" + statusCode.ToString() + "]: " + ex.Message);
                    return false;
                }
            }

            return true;
        }

        internal static List<IRoloListDisplayable> GetPatientsRefBy(int refid)
        {
            List<IRoloListDisplayable> retlist = new List<IRoloListDisplayable>();
            lock (_rallatoManager)
            {
                // Each patient the provider finds for the referral id is wrapped without setting a
                // category.
                foreach (IRallatoPatient pdx in _rallatoManager.GetAllPatientsByReferredByID(refid))
                    retlist.Add(new PelneroPatient(pdx));
            }
            return retlist;
        }

        internal static List<IRoloListDisplayable> GetPatientsRefTo(int refid)
        {
            List<IRoloListDisplayable> retlist = new List<IRoloListDisplayable>();
            lock (_rallatoManager)
            {
                // Same as GetPatientsRefBy, but it uses the provider's referred-to lookup.
                foreach (IRallatoPatient pdx in _rallatoManager.GetAllPatientsByReferredToID(refid))
                    retlist.Add(new PelneroPatient(pdx));
            }
            return retlist;
        }
    }
}
