/*
 * Opens and authenticates SQL Anywhere connections, and brings the practice schema up to a
 * numbered version. PracticeDatabase hands out a connection only after an authentication statement
 * has run on it. PracticeDatabaseUpdater then runs embedded SQL scripts in step order and records
 * each completed step as the erx_database_version property. That property row is the shared state:
 * DatabaseUpdateRequired compares it against currentPracticeDatabaseVersion, and UpdateDatabase
 * resumes from the step after it.
 */
using iAnywhere.Data.SQLAnywhere;
using System;
using System.Data;
using System.Reflection;
using BRIVINO.ePrescribe.Common;
using System.IO;
using System.Collections.Generic;
using BRIVINO.ePrescribe.Data.Common;

namespace BRIVINO.ePrescribe.Data.Specialty
{
    public class PracticeDatabase
    {
        /// <summary>
        /// Returns an open, authenticated connection, or null. Null covers an empty string, a
        /// failed open, a failed authentication and a null argument, where Equals throws and the
        /// catch handles it.
        /// </summary>
        public static SAConnection ConnectToDatabase(string connectionString)
        {
            bool isAuthenticated = false;
            SAConnection dvConnection = null;

            try
            {
                if (!connectionString.Equals(""))
                {
                    dvConnection = new SAConnection(connectionString);

                    TraceLog.LogInformation("PracticeDatabase.ConnectToDatabase: Connecting to database");

                    dvConnection.Open();

                    if (AuthenticateConnection(dvConnection))
                    {
                        isAuthenticated = true;
                    }

                    // An unauthenticated connection is closed here before its reference is
                    // discarded below.
                    if (!isAuthenticated)
                        dvConnection.Close();
                }
            }
            catch (Exception ex)
            {
                TraceLog.LogError("Error Connecting to Database", ex);
                isAuthenticated = false;
            }

            // This also clears the reference when construction or Open threw.
            if (!isAuthenticated)
                dvConnection = null;

            return dvConnection;
        }

        /// <summary>
        /// Only an open connection is closed; a closed one is left as it is.
        /// </summary>
        public static void CloseConnection(SAConnection dvConnection)
        {
            if (dvConnection.State == System.Data.ConnectionState.Open)
            {
                dvConnection.Close();
            }
        }

        /// <summary>
        /// Success means only that the statement ran without an exception. The count it returns is
        /// logged but not checked.
        /// </summary>
        private static bool AuthenticateConnection(SAConnection dvConnection)
        {
            bool isValid = false;

            try
            {
                if (dvConnection.State == System.Data.ConnectionState.Open)
                {
                    // A TEMPORARY option in SQL Anywhere lasts only for the current connection, so
                    // every newly opened connection must run this statement.
                    SACommand dvCommand = dvConnection.CreateCommand();

                    //Authorize the connection for the application.
                    dvCommand.CommandText = "SET TEMPORARY OPTION CONNECTION_AUTHENTICATION='Company=Example Vendor;Application=ExampleApplication;Signature=<CONNECTION_AUTHENTICATION_SIGNATURE>'";

                    int opResult = dvCommand.ExecuteNonQuery();

                    TraceLog.LogInformation(
                        string.Format(
                            "PracticeDatabase.AuthenticateConnection: Statement Executed. result = {0}",
                            opResult.ToString()
                        )
                    );

                    isValid = true;

                    dvCommand.Dispose();
                }
                else
                {
                    TraceLog.LogInformation("PracticeDatabase.AuthenticateConnection: No Connection");
                    isValid = false;
                }
            }
            catch (Exception ex)
            {
                TraceLog.LogError("Error authenticating connection.", ex);
                isValid = false;
            }

            return isValid;

        }
    }

    /// <summary>
    /// Applies the embedded scripts one step per script and records the last completed step, so a
    /// later run resumes after it. Progress messages go out through SchemaUpdateProgress.
    /// </summary>
    internal class PracticeDatabaseUpdater
    {
        //This is the most crucial part resposible for updaing the database using the sql files
        //embedded in the Data/Specialty/Resources folder
        private const int currentPracticeDatabaseVersion = 60;  //Increase this number very time a sql file has been added.
        /// <summary>
        /// Raised with a timestamped message for each stage and for each script's outcome.
        /// </summary>
        public event EventHandler<SchemaUpdateEventArgs> SchemaUpdateProgress;

        /// <summary>
        /// Returns true only when the schema is already current or every remaining step ran and was
        /// recorded. Any failure stops at that step with false.
        /// </summary>
        public bool UpdateDatabase(SAConnection dvConnection)
        {
            bool success = false;
            int currentLastStep = currentPracticeDatabaseVersion;

            if (dvConnection.State == System.Data.ConnectionState.Open)
            {
                // A stored version of 57 gives startIndex 58, so scripts 58, 59 and 60 run. A
                // missing or unreadable version gives -1 + 1 = 0, which the clamp below raises to
                // step 1, so every script runs.
                int startIndex = GetLastUpdateId(dvConnection) + 1; //Get the index of sql file from which we need to start.

                if (startIndex < 1)
                    startIndex = 1;

                // A stored version of 60 or more gives a startIndex above 60.
                if (startIndex > currentLastStep)
                {
                    //This means that the database is up to date. There is no need for update.
                    ReportProgress("The database is up-to-date");
                    TraceLog.LogInformation("PracticeDatabaseUpdater.UpdateDatabase: Database is up-to-date");

                    success = true;
                }
                else
                {
                    ReportProgress("Beginning update");
                    TraceLog.LogInformation("PracticeDatabaseUpdater.UpdateDatabase: Beginning SQL Update at item " + startIndex.ToString());
                    ReportProgress("Getting list of updates");

                    // Every script from startIndex on is read before any runs. A missing resource
                    // throws inside GetUpdateList, which lies outside the try blocks below, so
                    // that exception leaves UpdateDatabase.
                    SortedList<int, string> updateList = GetUpdateList(startIndex); //Get the sql file versions in the ebedded resource in ascending order

                    using (SACommand dvCommand = dvConnection.CreateCommand())
                    {
                        
                        // This loop flag is cleared on the first failure or after the last step
                        // succeeds; success is set only in the second case.
                        bool isGoodSql = true;

                        int step = startIndex;
                        while (isGoodSql)
                        {
                            //This loop runs till the time either the process is complete or there is error or the version of database file are updated.
                            dvCommand.CommandText = updateList[step];   //Assign the source code of the sql file at current index
                            try
                            {
                                dvCommand.ExecuteNonQuery();    //Run the sql statement in the sql files

                                ReportProgress(string.Format("Installing schema update {0} of {1}: Success", step, currentLastStep));
                                TraceLog.LogInformation(string.Format("PracticeDatabaseUpdater.UpdateDatabase: SQL Item {0}\n{1}", step, updateList[step]));
                                TraceLog.LogInformation("PracticeDatabaseUpdater.UpdateDatabase: SQL Item " + step + ": Success");

                                // The version is recorded only after its script succeeded. A
                                // failed script therefore leaves the stored version at the
                                // previous step, and the next run retries it. If the recording
                                // itself fails, the loop stops even though the script ran.
                                try
                                {
                                    UpdateVersion(dvConnection, step);  //Everytime the process completes successfully update the step version number in the version table
                                }
                                catch (Exception updateVersionException)
                                {
                                    ReportProgress("Update Failed");
                                    TraceLog.LogError("PracticeDatabaseUpdater.UpdateDatabase: UpdateVersion failed", updateVersionException);
                                    isGoodSql = false;
                                }
                                
                                if (isGoodSql)
                                {
                                    // Steps advance one at a time up to currentLastStep; finishing
                                    // that step ends the loop with success.
                                    if (step < currentLastStep)
                                    {
                                        step = step + 1;
                                    }
                                    else
                                    {
                                        ReportProgress("Schema Update Complete");
                                        ReportProgress("Click Ok to continue");
                                        TraceLog.LogInformation("PracticeDatabaseUpdater.UpdateDatabase: Ending SQL Update at item " + step.ToString());

                                        success = true;
                                        isGoodSql = false;
                                    }
                                }
                            }
                            catch (SAException saex)
                            {
                                // On a database error, the first provider error message is
                                // reported, the failing SQL is logged, and the loop ends with
                                // success still false.
                                ReportProgress(string.Format("Installing schema update {0} of {1}: Failure", step, currentLastStep));
                                ReportProgress("The database update could not continue");

                                if (saex.Errors != null)
                                {
                                    ReportProgress(saex.Errors[0].Message);
                                }

                                TraceLog.LogError("PracticeDatabaseUpdater.UpdateDatabase: Error executing command", saex);
                                TraceLog.LogError("PracticeDatabaseUpdater.UpdateDatabase: SQL Item " + step + ": Failed - Aborting");
                                TraceLog.LogError("PracticeDatabaseUpdater.UpdateDatabase: SQL=" + dvCommand.CommandText);

                                isGoodSql = false;
                            }
                            catch (Exception ex)
                            {
                                // Any other failure, including one thrown by UpdateVersion's
                                // caller path, also ends the loop with success false.
                                ReportProgress("SQL Item " + step + ": Failed - Aborting");
                                TraceLog.LogError("PracticeDatabaseUpdater.UpdateDatabase: Error executing command", ex);
                                TraceLog.LogError("PracticeDatabaseUpdater.UpdateDatabase: SQL Item " + step + ": Failed - Aborting");
                                TraceLog.LogError("PracticeDatabaseUpdater.UpdateDatabase: SQL=" + dvCommand.CommandText);

                                isGoodSql = false;
                            }
                        }
                    }
                }
            }
            else
            {
                ReportProgress("The schema update could not be completed because the database could not be opened");
                TraceLog.LogError("PracticeDatabaseUpdater.UpdateDatabase: Database connection not open.");
            }
            return success;
        }

        /// <summary>
        /// Returns true when the stored version is below currentPracticeDatabaseVersion, including
        /// the -1 returned for no version. For example, a stored 59 gives 60 &lt;= 60, which is
        /// true. A connection that is not open returns false.
        /// </summary>
        public static bool DatabaseUpdateRequired(SAConnection dvConnection)
        {
            bool performUpdate = false;

            if (dvConnection.State == System.Data.ConnectionState.Open)
            {
                int lastUpdateId = GetLastUpdateId(dvConnection);

                if (lastUpdateId + 1 <= currentPracticeDatabaseVersion)
                    performUpdate = true;
            }
            return performUpdate;
        }

        /// <summary>
        /// -1 means no version is recorded. It covers both a query with no row and a failed query,
        /// which is logged only as a warning.
        /// </summary>
        private static int GetLastUpdateId(SAConnection dvConnection)
        {
            int lastId = -1;

            SACommand cmd = dvConnection.CreateCommand();
            
            cmd.CommandText = "select property_value from dba.erx_property where property_name='erx_database_version'";

            try
            {
                object opResult = cmd.ExecuteScalar();

                if (opResult != null)
                {
                    // Text that is not a number makes Convert.ToInt32 throw. The catch handles it
                    // and -1 is returned.
                    lastId = Convert.ToInt32(opResult);
                }
                cmd.Dispose();
                cmd = null;
            }
            catch (Exception ex)
            {
                TraceLog.LogWarning("Error getting last update id", ex);
            }

            return lastId;
        }

        /// <summary>
        /// Step 1 inserts the erx_database_version row and every later step updates it, so the row
        /// has to be created by step 1 before any update can find it. Failures are logged and
        /// rethrown so that UpdateDatabase stops its loop.
        /// </summary>
        private static void UpdateVersion(SAConnection dvConnection, int newVersion)
        {
            try
            {
                SACommand cmd = dvConnection.CreateCommand();

                if (newVersion == 1)
                {
                    cmd.CommandText = "insert into dba.erx_property (property_name, property_value) values ('erx_database_version', ?)";
                }
                else
                {
                    cmd.CommandText = "update dba.erx_property set property_value = ? where property_name='erx_database_version'";
                }

                
                SAParameter param = cmd.CreateParameter();
                param.SADbType = SADbType.VarChar;
                param.Direction = System.Data.ParameterDirection.Input;
                // The version is stored as text to match the VarChar parameter, and
                // GetLastUpdateId reads it back with Convert.ToInt32.
                param.Value = newVersion.ToString();
                cmd.Parameters.Add(param);

                cmd.ExecuteNonQuery();

                cmd.Dispose();
                cmd = null;

            }
            catch (Exception ex)
            {
                TraceLog.LogError("Error updating version", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Maps each step number at or after startIndex to its SQL text. The SortedList keeps the
        /// steps in ascending order.
        /// </summary>
        private static SortedList<int, string> GetUpdateList(int startIndex)
        {
            SortedList<int, string> updateList = new SortedList<int, string>();

            foreach (KeyValuePair<int, string> kvp in GetUpdateResourceNameList())
            {
                if (kvp.Key >= startIndex)
                {
                    string resourceSql = GetSqlResource(kvp.Value);
                    updateList.Add(kvp.Key, resourceSql);
                }
            }

            return updateList;
        }

        private static string GetSqlResource(string resourceName)
        {
            string resourceSql = "";

            try
            {
                // A manifest resource name is the assembly's namespace and folder path joined by
                // dots, followed by the file name.
                string longName = "BRIVINO.ePrescribe.Data.Specialty.Resources." + resourceName;

                // GetManifestResourceStream returns null for an unknown name. The StreamReader
                // constructor then throws, and the catch logs the exception and rethrows it.
                Stream stmResource = Assembly.GetExecutingAssembly()
                    .GetManifestResourceStream(longName);

                StreamReader stmReader = new StreamReader(stmResource);

                resourceSql = stmReader.ReadToEnd();
                stmReader.Close();

                stmReader.Dispose();
                stmResource.Close();

                stmResource.Dispose();

            }
            catch (Exception ex)
            {
                TraceLog.LogError("Could not get SQL Resource", ex);
                throw ex;
            }

            return resourceSql;
        }

        /// <summary>
        /// Keys must run without gaps from 1 up to currentPracticeDatabaseVersion, because
        /// UpdateDatabase indexes by each step number. A step's number must never change once
        /// databases have recorded it, since a stored version means every key up to it has already
        /// run.
        /// </summary>
        private static SortedList<int, string> GetUpdateResourceNameList()
        {
            return new SortedList<int, string>
            {
                { 1,  "table_def_erx_property.sql" },
                { 2,  "table_def_erx_user.sql" },
                { 3,  "fk_erx_user_doctor.sql" },
                { 4,  "fk_erx_user_logon.sql" },
                { 5,  "fk_erx_user_locations.sql" },
                { 6,  "table_def_erx_patient.sql" },
                { 7,  "fk_erx_patient_master.sql" },
                { 8,  "fk_erx_patient_locations.sql" },
                { 9,  "table_def_erx_medication.sql" },
                { 10,  "fk_erx_medication_rx_written.sql" },
                { 11,  "table_def_erx_site.sql" },
                { 12,  "fk_erx_site_locations.sql" },
                { 13,  "sp_erx_get_licensed_user_count.sql" },
                { 14,  "sp_erx_get_site_list.sql" },
                { 15,  "sp_erx_get_site.sql" },
                { 16,  "sp_erx_save_site.sql" },
                { 17,  "sp_erx_get_member_count.sql" },
                { 18,  "sp_erx_get_provider_list.sql" },
                { 19,  "sp_erx_get_filtered_provider_list.sql" },
                { 20,  "sp_erx_get_provider_list_by_site.sql" },
                { 21,  "sp_erx_get_provider.sql" },
                { 22,  "sp_erx_get_provider_count.sql" },
                { 23,  "sp_erx_get_logon_user_list.sql" },
                { 24,  "sp_erx_get_logon_user.sql" },
                { 25,  "sp_erx_get_user_list.sql" },
                { 26,  "sp_erx_get_user.sql" },
                { 27,  "sp_erx_save_user.sql" },
                { 28,  "sp_erx_get_total_user_count_by_site.sql" },
                { 29,  "sp_erx_get_user_by_guid.sql" },
                { 30,  "sp_erx_get_patient.sql" },
                { 31,  "sp_erx_save_patient.sql" },
                { 32,  "sp_erx_get_patient_count_by_site.sql" },
                { 33,  "sp_erx_insert_medication.sql" },
                { 34,  "sp_erx_update_medication.sql" },
                { 35,  "sp_erx_get_medication_id.sql" },
                { 36,  "sp_erx_save_erx_medication.sql" },
                { 37,  "sp_erx_get_license.sql" },
                { 38,  "sp_erx_get_property.sql" },
                { 39,  "sp_erx_set_property.sql" },
                { 40,  "sp_erx_delete_user.sql" },
                { 41,  "sp_erx_get_logon_user_1.sql" },
                { 42,  "fk_erx_medication_rx_written_1.sql" },
                { 43,  "table_update_erx_medication_1.sql" },
                { 44,  "fk_erx_rx_rx_written.sql" },
                { 45,  "sp_erx_get_medication_id_1.sql" },
                { 46,  "sp_erx_get_rx_id.sql" },
                { 47,  "sp_erx_save_erx_medication_1.sql" },
                { 48,  "sp_erx_save_erx_rx.sql" },
                { 49,  "sp_erx_insert_medication_1.sql" },
                { 50,  "sp_erx_insert_rx_written.sql" },
                { 51,  "sp_erx_update_medication_1.sql" },
                { 52,  "sp_erx_update_rx_written.sql" },
                { 53,  "table_def_erx_medication_1.sql" },
                { 54,  "fk_erx_medication_endochartmedicationhx.sql" },
                { 55,  "sp_erx_update_endochartmedicationhx.sql" },
                { 56,  "sp_erx_insert_endochartmedicationhx.sql" },
                { 57,  "sp_erx_get_medication_id_2.sql" },
                { 58,  "sp_erx_save_erx_medication_2.sql" },
                { 59,  "table_data_update_1.sql" },
                { 60,  "table_data_update_2.sql" },
            };
        }
        /// <summary>
        /// Prefixes each message with the current local date and long time before raising the
        /// event.
        /// </summary>
        private void ReportProgress(string message)
        {
            SchemaUpdateEventArgs message_args = new SchemaUpdateEventArgs();

            message_args.Message = string.Format("{0} {1}: {2}",
                DateTime.Now.ToShortDateString(),
                DateTime.Now.ToLongTimeString(),
                message);

            OnSchemaUpdateProgress(message_args);
        }

        protected virtual void OnSchemaUpdateProgress(SchemaUpdateEventArgs args)
        {
            // The delegate is copied first so the null check and the call use the same invocation
            // list, even if a handler unsubscribes between them.
            EventHandler<SchemaUpdateEventArgs> handler = SchemaUpdateProgress;
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }
}
