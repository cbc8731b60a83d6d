/*
 * Reads and writes installer and workstation data in the admin.options table through an
 * IFddUtilsHelper built on an INativeApiHelper; it also reads one value from admin.Rsc and writes
 * one entry to admin.logfileentry. Each operation builds its SQL as string literals, creates a
 * fresh helper in a using block, opens a transaction handle, and treats a zero handle as a failed
 * connection. Writes try an insert first and fall back to an update of the same section and key,
 * then commit on success or roll back on failure. Reads walk a cursor, close it and commit to end
 * the transaction. Errors are caught per operation and logged, so callers only ever see a false
 * return; unless silent mode is set, most operations also show a message box, while the
 * single-value reads only log.
 */
using Rallato.InstallHelper.Classes.BL;
using Rallato.InstallHelper.Classes.DataObjects;
using Rallato.InstallHelper.Classes.Interfaces;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Rallato.InstallHelper.Classes
{
    /// <summary>
    /// No connection survives between calls; each method opens and ends its own transaction, so
    /// calls can come in any order. ResetRestoreSnapshotFailedFlagInOptionsTable is the one method
    /// that runs two transactions, a read and then a delete.
    /// </summary>
    public class DatabaseAccess
    {
        /// <summary>
        /// Passed to every FddUtilsHelper this class creates; the parameterless constructor
        /// supplies a new NativeApiHelper.
        /// </summary>
        private readonly INativeApiHelper nativeApiHelper;
        /// <summary>
        /// Shared by every helper and method for progress and error text; the catch blocks check it
        /// for null because the injecting constructor takes whatever it is given.
        /// </summary>
        private readonly Logger logger;

        /// <summary>
        /// Section for per-computer system property rows, where the key is the computer name and
        /// the value is the XML of a SystemProperties object.
        /// </summary>
        private const string OptionTableKey = @"SysReqWkstnData";
        /// <summary>
        /// Section and key pair read only by ReadCdtVersion.
        /// </summary>
        private const string CdtOptionTableSection = @"CdtUtil";
        private const string CdtVerionOptionTableKey = @"ProcCodeVersion";
        /// <summary>
        /// Section and key pair for the restore failed flag, whose stored value is the date the
        /// flag was written.
        /// </summary>
        private const string SnapshotOptionTableSection = @"SnapshotUtil";
        private const string SnapshotRestoreFailedOptionTableKey = @"IsSnapshotRestoreFailed";
        /// <summary>
        /// One section shared by three keys: the minor and major auto download switches and the
        /// auto updates setting. The shown methods append a per-machine suffix to the auto updates
        /// key.
        /// </summary>
        private const string AutoDownloadSettingsOptionTableSection = @"AutoDownloadSettings";
        private const string AutoDownloadMinorEnabledOptionTableKey = @"AutoDownloadMinorEnabled";
        private const string AutoDownloadMajorEnabledOptionTableKey = @"AutoDownloadMajorEnabled";
        private const string AutoUpdateSettingsEnabledOptionTableKey = @"AutoUpdatesEnabled";

        /// <summary>
        /// Builds its own file logger at Logs\FddAccessToDB.txt under StaticFuncs.EXEPath, joined
        /// with Path.Combine.
        /// </summary>
        public DatabaseAccess(INativeApiHelper nativeApiHelper)
        {
            this.nativeApiHelper = nativeApiHelper;
            logger = new Logger($@"{Path.Combine(StaticFuncs.EXEPath, @"Logs", @"FddAccessToDB.txt")}");
        }

        /// <summary>
        /// Lets callers supply both collaborators, for example a test logger; neither argument is
        /// checked for null.
        /// </summary>
        public DatabaseAccess(INativeApiHelper nativeApiHelper, Logger logger)
        {
            this.nativeApiHelper = nativeApiHelper;
            this.logger = logger;
        }

        /// <summary>
        /// Chains to the single-argument constructor, so it also gets the default file logger.
        /// </summary>
        public DatabaseAccess() : this(new NativeApiHelper())
        {
            
        }

        /// <summary>
        /// Stores this computer's SystemProperties as XML under its computer name, replacing an
        /// earlier row for the same name. It returns false without touching the database unless the
        /// mode is workstation, or server with the database service check passing.
        /// </summary>
        internal bool WriteSysReqInfoToOptionsTable(SystemProperties SystemProperties)
        {
            bool writeToDatabaseResults = false;
            // Both statements are built before the mode check, so ToXML runs twice per call even
            // when no write happens. The computer name gets its quotes doubled here, while ToXML
            // doubles the quotes in the XML itself.
            string InsertIntoOptionsSql = @"insert into admin.options (optionsection, optionkey, optionvalue) values ('" + OptionTableKey + @"', '" + EscapeSqlLiteral(StaticFuncs.GetComputerName()) + @"', '" + ToXML(SystemProperties) + @"')";
            string UpdateOptionsSql = @"update admin.options set optionvalue = '" + ToXML(SystemProperties) + @"' where optionsection = '" + OptionTableKey + @"' and optionkey = '" + EscapeSqlLiteral(StaticFuncs.GetComputerName()) + @"'";


            try
            {
                // ReadSysReqInfoFromOptionsTable uses the same gate in negated form and
                // DeleteOldSysReqInfoFromOptionsTable uses it unchanged, so all three act on the
                // same set of machines.
                if (StaticFuncs.InstallMode == SystemRequirementsModes.WkstnMode || (StaticFuncs.PelneroDatabaseServiceExists() && StaticFuncs.InstallMode == SystemRequirementsModes.ServerMode))
                {
                    // The helper is disposed when this block ends, after the commit or rollback
                    // inside the Process method.
                    using (IFddUtilsHelper fddHelper = new FddUtilsHelper(logger, this.nativeApiHelper))
                    {
                        // writeToDatabaseResults is still false here. The callee replaces its copy
                        // of it, and only the value it returns counts.
                        writeToDatabaseResults = ProcessWriteSysReqInfoToOptionsTable(fddHelper, SystemProperties, writeToDatabaseResults, InsertIntoOptionsSql, UpdateOptionsSql);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the mode checks, helper construction or SQL calls all land here,
                // and the result stays false.
                if (!StaticFuncs.IsSilentMode)
                {
                    MessageBox.Show(@"WriteSysReqInfoToOptionsTable function error: " + ex.Message);
                }
                if (logger != null)
                {
                    logger.LogMessage(@"WriteSysReqInfoToOptionsTable function error: " + ex.Message);
                }
            }

            return writeToDatabaseResults;
        }

        /// <summary>
        /// Runs insert-then-update inside one transaction. On the first run for a computer, the
        /// insert succeeds and is committed. On later runs the insert fails, the update for the
        /// same key succeeds, and that is committed. If both fail, the transaction is rolled back
        /// and false is returned. The writeResult parameter is only a starting value; the first
        /// ExecuteSql call replaces it.
        /// </summary>
        private bool ProcessWriteSysReqInfoToOptionsTable(IFddUtilsHelper fddHelper, SystemProperties SystemProperties, bool writeResult, string InsertIntoOptionsSql, string UpdateOptionsSql)
        {
            // A zero handle is the only connection failure checked here, and no rollback is
            // attempted in that case.
            IntPtr connection = fddHelper.StartTransaction();

            if (IsPointerValid(connection))
            {
                logger.LogMessage(@"Save System Info: Attempting to add new SystemProperties record for " + SystemProperties.ComputerName + @".");
                // The insert is tried first, and any failure, not only a duplicate row, leads to
                // the update attempt on the same connection.
                writeResult = fddHelper.ExecuteSql(connection, InsertIntoOptionsSql);

                if (!writeResult)
                {
                    logger.LogMessage(@"Save System Info: Record may already exist, attempting to update SystemProperties record for " + SystemProperties.ComputerName + @".");
                    writeResult = fddHelper.ExecuteSql(connection, UpdateOptionsSql);

                    if (writeResult)
                    {
                        logger.LogMessage(@"Save System Info: Update of SystemProperties for " + SystemProperties.ComputerName + @" succeeded.");
                    }
                }
                else
                {
                    logger.LogMessage(@"Save System Info: Insert of SystemProperties for " + SystemProperties.ComputerName + @" succeeded.");
                }

                // Checked after both branches, so the rollback also covers an update that failed
                // after a failed insert.
                if (!writeResult)
                {
                    fddHelper.RollbackTransaction(connection);
                    logger.LogMessage(@"Save System Info: Insert/Update of SystemProperties for " + SystemProperties.ComputerName + @" failed.");
                }
                else
                {
                    logger.LogMessage(@"Save System Info: Finalizing Insert/Update of SystemProperties for " + SystemProperties.ComputerName + @".");
                    // The commit result replaces the write result, so the caller sees false if the
                    // rows were written but the commit failed.
                    writeResult = fddHelper.CommitTransaction(connection);
                    logger.LogMessage(@"Save System Info: Process finished successfully!");
                }
            }
            else
            {
                logger.LogMessage(@"Save System Info: Unable to connect to database to Insert/Update SystemProperties for " + SystemProperties.ComputerName + @".");
            }

            return writeResult;
        }

        /// <summary>
        /// Records that a snapshot restore failed by storing today's date as the flag value. An
        /// existing flag row is overwritten with the new date rather than added again.
        /// </summary>
        public bool WriteRestoreSnapshotFailedFlagToOptionsTable()
        {
            bool writeSnapshotFailedValueToDatabaseResults = false;
            // The invariant short date pattern yields month/day/four-digit year whatever the
            // machine's culture. The reset method later embeds this text in a log message.
            string restoreSnapshotFailedDate = DateTime.Now.ToString("d", CultureInfo.InvariantCulture.DateTimeFormat);
            string InsertIntoOptionsSql = @"insert into admin.options (optionsection, optionkey, optionvalue) values ('" + SnapshotOptionTableSection + @"', '" + SnapshotRestoreFailedOptionTableKey + @"', '" + restoreSnapshotFailedDate + @"')";
            string UpdateOptionsSql = @"update admin.options set optionvalue = '" + restoreSnapshotFailedDate + @"' where optionsection = '" + SnapshotOptionTableSection + @"' and optionkey = '" + SnapshotRestoreFailedOptionTableKey + @"'";

            try
            {
                using (IFddUtilsHelper fddHelper = new FddUtilsHelper(logger, nativeApiHelper))
                {
                    // Unlike the system properties write, the transaction is opened here and
                    // handed to the Process method, which only runs the statements; commit and
                    // rollback stay in this method.
                    IntPtr connection = fddHelper.StartTransaction();

                    if (IsPointerValid(connection))
                    {
                        writeSnapshotFailedValueToDatabaseResults = ProcessWriteRestoreSnapshotFailedFlagToOptionsTable(fddHelper, InsertIntoOptionsSql, UpdateOptionsSql, connection);

                        if (!writeSnapshotFailedValueToDatabaseResults)
                        {
                            fddHelper.RollbackTransaction(connection);
                            logger.LogMessage(@"Save Restore Snapshot Failed Flag: Insert/Update Snapshot Failed value failed.");
                        }
                        else
                        {
                            logger.LogMessage(@"Save Restore Snapshot Failed Flag: Finalizing Insert/Update Snapshot Failed value.");
                            // As in the other writers, a failed commit turns an otherwise
                            // successful write into a false return.
                            writeSnapshotFailedValueToDatabaseResults = fddHelper.CommitTransaction(connection);
                            logger.LogMessage(@"Save Restore Snapshot Failed Flag: Process finished successfully!");
                        }
                    }
                    else
                    {
                        logger.LogMessage(@"Save Restore Snapshot Failed Flag: Unable to connect to database to Insert/Update Snapshot Failed value.");
                    }
                }
            }
            catch (Exception ex)
            {
                if (!StaticFuncs.IsSilentMode)
                {
                    MessageBox.Show(@"WriteRestoreSnapshotFailedFlagToOptionsTable function error: " + ex.Message);
                }
                if (logger != null)
                {
                    logger.LogMessage(@"WriteRestoreSnapshotFailedFlagToOptionsTable function error: " + ex.Message);
                }
            }

            return writeSnapshotFailedValueToDatabaseResults;
        }

        /// <summary>
        /// Returns true if the insert succeeds or, after it fails, the update does. It never
        /// commits or rolls back, so the caller must end the transaction on the same connection.
        /// </summary>
        private bool ProcessWriteRestoreSnapshotFailedFlagToOptionsTable(IFddUtilsHelper fddHelper, string InsertIntoOptionsSql, string UpdateOptionsSql, IntPtr connection)
        {
            logger.LogMessage(@"Save Restore Snapshot Failed Flag: Attempting to set Snapshot Failed value.");
            bool writeResult = fddHelper.ExecuteSql(connection, InsertIntoOptionsSql);

            if (!writeResult)
            {
                logger.LogMessage(@"Save Restore Snapshot Failed Flag: Record may already exist, attempting to update Snapshot Failed value.");
                writeResult = fddHelper.ExecuteSql(connection, UpdateOptionsSql);

                if (writeResult)
                {
                    logger.LogMessage(@"Save Restore Snapshot Failed Flag: Update of Snapshot Failed value succeeded.");
                }
            }
            else
            {
                logger.LogMessage(@"Save Restore Snapshot Failed Flag: Insert of Snapshot Failed value succeeded.");
            }

            return writeResult;
        }

        /// <summary>
        /// Returns true only when a non-blank flag value was read; a whitespace value is still
        /// passed out but gives false. Errors are only logged, with no message box.
        /// </summary>
        public bool ReadRestoreSnapshotFailedFlag(out string restoreSnapshotFailedFlag)
        {
            string SelectFromOptionsSql = @"select optionvalue from admin.options where optionsection = '" + SnapshotOptionTableSection + @"' and optionkey = '" + SnapshotRestoreFailedOptionTableKey + @"'";
            bool readResult = false;
            // Assigned before the try so the out parameter has a value on every path, including an
            // exception.
            restoreSnapshotFailedFlag = string.Empty;
           
            try
            {
                using (IFddUtilsHelper fddHelper = new FddUtilsHelper(logger, nativeApiHelper))
                {
                    IntPtr connection = fddHelper.StartTransaction();

                    if (IsPointerValid(connection))
                    {
                        // A zero cursor handle counts as no row found; the transaction is still
                        // committed below to end it.
                        IntPtr results = fddHelper.ExecuteSqlSelect(connection, SelectFromOptionsSql);

                        if (IsPointerValid(results))
                        {
                            restoreSnapshotFailedFlag = fddHelper.ReadQueryResult(connection, results);
                            readResult = !string.IsNullOrWhiteSpace(restoreSnapshotFailedFlag);
                            // The cursor is closed before the commit, keeping the order every read
                            // in this class uses: open transaction, select, close cursor, commit.
                            fddHelper.CloseCursor(results);
                        }
                        else
                        {
                            logger.LogMessage(@"Read Restore Snapshot Failed Flag: Connected to database but no Restore Snapshot Failed Flag found.");
                        }

                        // Reads end their transaction with a commit, and its result is ignored, so
                        // it cannot change readResult.
                        fddHelper.CommitTransaction(connection);
                        logger.LogMessage(@"Read Restore Snapshot Failed Flag: Process finished successfully!");
                    }
                    else
                    {
                        logger.LogMessage(@"Read Restore Snapshot Failed Flag: Unable to connect to database to read Restore Snapshot Failed Flag.");
                    }
                }
            }
            catch (Exception ex)
            {
                if (logger != null)
                {
                    logger.LogMessage(@"ReadRestoreSnapshotFailedFlag function error: " + ex.Message);
                }
            }

            return readResult;
        }

        /// <summary>
        /// Deletes the restore failed flag and writes a log entry about the clearing, both in one
        /// transaction. It first reads the flag in a separate transaction so the log text can show
        /// when the flag was set.
        /// </summary>
        public bool ResetRestoreSnapshotFailedFlagInOptionsTable()
        {
            bool deleteResults = false;
            string DeleteFromOptionsSql = @"delete from admin.options where optionsection = '" + SnapshotOptionTableSection + @"' and optionkey ='" + SnapshotRestoreFailedOptionTableKey + @"'";
            string snapshotFailedDate;
            // A failed read or a blank value gives the placeholder text. Either way, the delete
            // below still runs.
            if (!ReadRestoreSnapshotFailedFlag(out snapshotFailedDate) || string.IsNullOrWhiteSpace(snapshotFailedDate))
            {
                snapshotFailedDate = @"<undetermined date>";
            }
            // The stored flag text is embedded as it was read, not parsed back into a date.
            string flagMessage = @"Possible DB Corruption flag thrown on " + snapshotFailedDate + @" successfully cleared.";
            // The message is quote-escaped because it contains the flag value read back from the
            // database. The logtype, status and name values are fixed literals in this statement.
            string InsertLogEntrySql = @"insert into admin.logfileentry (logtype, createtimestamp, status, name, data) values ('15', '" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + @"', '0', 'CorruptDBFlagCleared','" + EscapeSqlLiteral(flagMessage) + @"')";

            try
            {
                deleteResults = ProcessResetRestoreSnapshotFailedFlagInOptionsTable(DeleteFromOptionsSql, InsertLogEntrySql);
            }
            catch (Exception ex)
            {
                if (!StaticFuncs.IsSilentMode)
                {
                    MessageBox.Show(@"ResetRestoreSnapshotFailedFlagInOptionsTable function error: " + ex.Message);
                }
                if (logger != null)
                {
                    logger.LogMessage(@"ResetRestoreSnapshotFailedFlagInOptionsTable function error: " + ex.Message);
                }
            }

            return deleteResults;
        }

        /// <summary>
        /// Commits only when the delete succeeds. The log insert's result is ignored, so a failed
        /// log entry does not block the commit, and the returned value is the commit result.
        /// </summary>
        private bool ProcessResetRestoreSnapshotFailedFlagInOptionsTable(string DeleteFromOptionsSql, string InsertLogEntrySql)
        {
            bool deleteResults = false;
            using (IFddUtilsHelper fddHelper = new FddUtilsHelper(logger, nativeApiHelper))
            {
                IntPtr connection = fddHelper.StartTransaction();

                if (IsPointerValid(connection))
                {
                    deleteResults = fddHelper.ExecuteSql(connection, DeleteFromOptionsSql);

                    if (!deleteResults)
                    {
                        fddHelper.RollbackTransaction(connection);
                        logger.LogMessage(@"Reset Restore Snapshot Failed Flag: Failed to remove records from the database.");
                        // Returning from inside the using block still disposes the helper.
                        return deleteResults;
                    }
                    else
                    {
                        // Runs on the same connection and transaction as the delete, so the commit
                        // below covers both statements.
                        fddHelper.ExecuteSql(connection, InsertLogEntrySql);

                        deleteResults = fddHelper.CommitTransaction(connection);

                        logger.LogMessage(@"Reset Restore Snapshot Failed Flag: Process finished successfully!");
                    }
                }
                else
                {
                    logger.LogMessage(@"Reset Restore Snapshot Failed Flag: Unable to connect to database.");
                }

            }

            return deleteResults;
        }

        /// <summary>
        /// Returns the raw XML value and last modified time of each system properties row in the
        /// section, including this computer's, filtered by automodifiedtimestamp &gt;= sysdate() -
        /// 30. The list is created before the try, so the out value is never null; it stays empty
        /// on a failed connection, and after an error it may hold only part of the rows.
        /// </summary>
        public bool ReadWorkstationsInfoFromOptionsTable(out List<KeyValuePair<DateTime, string>> workstationInfo)
        {
            workstationInfo = new List<KeyValuePair<DateTime, string>>();
            // TO_CHAR renders the timestamp as MM/DD/YYYY HH24:MI:SS, the exact pattern
            // TryParseExact expects below, so changing one means changing the other.
            string SelectFromOptionsSql = $@"select TO_CHAR(automodifiedtimestamp, 'MM/DD/YYYY HH24:MI:SS'), optionvalue from admin.options where optionsection = '{OptionTableKey}' and automodifiedtimestamp >= sysdate() - 30";
            bool readResult = false;

            try
            {
                using (IFddUtilsHelper fddHelper = new FddUtilsHelper(logger, nativeApiHelper))
                {
                    IntPtr connection = fddHelper.StartTransaction();

                    if (IsPointerValid(connection))
                    {
                        // The callee fills the list in place. readResult starts false and becomes
                        // true once any row's value column is read.
                        readResult = ProcessReadWorkstationsInfoFromOptionsTable(fddHelper, workstationInfo, SelectFromOptionsSql, readResult, connection);
                    }
                    else
                    {
                        logger.LogMessage("Read Network Viewer Info: Unable to connect to database to read Computer Info.");
                    }
                }
            }
            catch (Exception ex)
            {
                if (!StaticFuncs.IsSilentMode)
                {
                    MessageBox.Show($"Read Network Viewer Info: error - {ex.Message}");
                }
                if (logger != null)
                {
                    logger.LogMessage($"Read Network Viewer Info: error - {ex.Message}");
                }
            }

            return readResult;
        }

        /// <summary>
        /// Reads column 0 (timestamp text) and column 1 (option value) of each row. The do-while
        /// reads the current row before calling CursorNext, so it relies on the cursor already
        /// sitting on the first row. A row whose date cannot be read or parsed is still added with
        /// DateTime.MinValue; a row whose value cannot be read is skipped.
        /// </summary>
        private bool ProcessReadWorkstationsInfoFromOptionsTable(IFddUtilsHelper fddHelper, List<KeyValuePair<DateTime, string>> workstationInfo, string selectFromOptionsSql, bool readResult, IntPtr connection)
        {
            // Serves as both the StringBuilder capacity and the maximum length passed to
            // ReadCursorString for each column.
            int idReadBuffer = 4096;
            IntPtr results = fddHelper.ExecuteSqlSelect(connection, selectFromOptionsSql);

            if (IsPointerValid(results))
            {
                do
                {
                    DateTime lastModifiedDate = DateTime.MinValue;
                    // A new builder for each column of each row keeps text from one row out of the
                    // next.
                    StringBuilder optionValueDateStringBuilder = new StringBuilder(idReadBuffer);
                    if (fddHelper.ReadCursorString(connection, results, 0, optionValueDateStringBuilder, idReadBuffer))
                    {
                        DateTime parsedDate;
                        // HH24 in the SQL format pairs with HH here. A database time of 14:05:09
                        // therefore parses as 2:05:09 PM, while a 12-hour hh pattern would reject
                        // any time after noon.
                        if (DateTime.TryParseExact(optionValueDateStringBuilder.ToString(), "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out parsedDate))
                        {
                            lastModifiedDate = parsedDate;
                        }
                        // When parsing fails, this logs DateTime's default value, the same value
                        // lastModifiedDate holds.
                        logger.LogMessage($@"Read Network Viewer Info: Last modified date - {parsedDate}");
                    }

                    StringBuilder optionValueStringBuilder = new StringBuilder(idReadBuffer);
                    if (fddHelper.ReadCursorString(connection, results, 1, optionValueStringBuilder, idReadBuffer))
                    {
                        logger.LogMessage($@"Read Network Viewer Info: SystemProerties value - {optionValueStringBuilder}");
                        // The XML is kept as a string here, unlike ReadSysReqInfoFromOptionsTable,
                        // which deserializes it.
                        workstationInfo.Add(new KeyValuePair<DateTime, string>(lastModifiedDate, optionValueStringBuilder.ToString()));
                        readResult = true;
                        logger.LogMessage(@"Read Network Viewer Info: Computer Info read from database. Getting next record...");
                    }
                }
                while (fddHelper.CursorNext(results));

                logger.LogMessage(@"Read Network Viewer Info: No more Computer Info records found.");
                fddHelper.CloseCursor(results);
            }
            else
            {
                logger.LogMessage(@"Read Network Viewer Info: Connected to database but no Computer Info found.");
            }

            // Committed even when no rows came back, to end the read transaction.
            fddHelper.CommitTransaction(connection);
            logger.LogMessage(@"Read Network Viewer Info: Process finished successfully!");
            return readResult;
        }
        /// <summary>
        /// Fills the caller's list with the SystemProperties of other computers. This computer's
        /// row is excluded by name, and the same sysdate() - 30 age filter applies. It returns
        /// false without any database call unless the mode gate passes, and true once at least one
        /// row deserializes.
        /// </summary>
        internal bool ReadSysReqInfoFromOptionsTable(List<SystemProperties> SystemPropertiesList)
        {
            string SelectFromOptionsSql = @"select optionvalue from admin.options where optionsection = '" + OptionTableKey + @"' and optionkey != '" + EscapeSqlLiteral(StaticFuncs.GetComputerName()) + @"' and automodifiedtimestamp >= sysdate() - 30";
            int idReadBuffer = 4096;
            bool readResult = false;

            try
            {
                // Negated form of the gate in WriteSysReqInfoToOptionsTable: it continues only in
                // workstation mode, or in server mode with the database service check passing.
                if (StaticFuncs.InstallMode != SystemRequirementsModes.WkstnMode && (!StaticFuncs.PelneroDatabaseServiceExists() || StaticFuncs.InstallMode != SystemRequirementsModes.ServerMode))
                {
                    return readResult;
                }

                using (IFddUtilsHelper fddHelper = new FddUtilsHelper(logger, this.nativeApiHelper))
                {
                    IntPtr connection = fddHelper.StartTransaction();

                    if (IsPointerValid(connection))
                    {
                        readResult = ProcessReadSysReqInfoFromOptionsTable(fddHelper, SystemPropertiesList, SelectFromOptionsSql, idReadBuffer, readResult, connection);
                    }
                    else
                    {
                        logger.LogMessage(@"Read System Info: Unable to connect to database to read SystemProperties.");
                    }
                }
                // The normal path returns here. After an exception, readResult is still false,
                // even though the list may already hold rows added before the failure.
                return readResult;
            }
            catch (Exception ex)
            {
                if (!StaticFuncs.IsSilentMode)
                {
                    MessageBox.Show(@"ReadSysReqInfoFromDatabase function error: " + ex.Message);
                }
                if (logger != null)
                {
                    logger.LogMessage(@"ReadSysReqInfoFromDatabase function error: " + ex.Message);
                }
            }

            return readResult;
        }

        /// <summary>
        /// maxColumnSize caps each value read. A row whose XML does not deserialize gets null from
        /// FromXML and is skipped without a log line, so one bad row does not stop the loop.
        /// </summary>
        private bool ProcessReadSysReqInfoFromOptionsTable(IFddUtilsHelper fddHelper, List<SystemProperties> SystemPropertiesList, string SelectFromOptionsSql, int maxColumnSize, bool readResult, IntPtr connection)
        {
            IntPtr results = fddHelper.ExecuteSqlSelect(connection, SelectFromOptionsSql);

            if (IsPointerValid(results))
            {
                do
                {
                    StringBuilder optionValueStringBuilder = new StringBuilder(maxColumnSize);
                    if (fddHelper.ReadCursorString(connection, results, 0, optionValueStringBuilder, maxColumnSize))
                    {
                        // The quotes doubled by ToXML existed only inside the SQL literal; the
                        // column holds the plain XML that is deserialized here.
                        SystemProperties tempSystemProperties = FromXML<SystemProperties>(optionValueStringBuilder.ToString());
                        if (tempSystemProperties != null)
                        {
                            logger.LogMessage(@"Read System Info: SystemProperties read from database for " + tempSystemProperties.ComputerName + @". Getting next record...");
                            readResult = true;
                            SystemPropertiesList.Add(tempSystemProperties);
                        }
                    }
                }
                while (fddHelper.CursorNext(results));

                logger.LogMessage(@"Read System Info: No more SystemProperty records found.");
                fddHelper.CloseCursor(results);
            }
            else
            {
                logger.LogMessage(@"Read System Info: Connected to database but no SystemProperties found.");
            }

            fddHelper.CommitTransaction(connection);

            logger.LogMessage(@"Read System Info: Process finished successfully!");

            return readResult;
        }

        /// <summary>
        /// Removes system properties rows whose automodifiedtimestamp is before sysdate() - 30, the
        /// complement of the readers' age filter, for every computer including this one. It uses
        /// the same mode gate as the write.
        /// </summary>
        internal bool DeleteOldSysReqInfoFromOptionsTable()
        {
            bool deleteOldSysReqInfoResults = false;
            string DeleteFromOptionsSql = @"delete from admin.options where optionsection = '" + OptionTableKey + @"' and automodifiedtimestamp < sysdate() - 30";

            try
            {
                if (StaticFuncs.InstallMode == SystemRequirementsModes.WkstnMode || (StaticFuncs.PelneroDatabaseServiceExists() && StaticFuncs.InstallMode == SystemRequirementsModes.ServerMode))
                {
                    deleteOldSysReqInfoResults = ProcessDeleteOldSysReqInfoFromOptionsTable(DeleteFromOptionsSql);
                }
            }
            catch (Exception ex)
            {
                if (!StaticFuncs.IsSilentMode)
                {
                    MessageBox.Show(@"DeleteOldSysReqInfoFromOptionsTable function error: " + ex.Message);
                }
                if (logger != null)
                {
                    logger.LogMessage(@"DeleteOldSysReqInfoFromOptionsTable function error: " + ex.Message);
                }
            }
            return deleteOldSysReqInfoResults;
        }

        /// <summary>
        /// A failed delete is rolled back and returns false; on success the returned value is the
        /// commit result.
        /// </summary>
        private bool ProcessDeleteOldSysReqInfoFromOptionsTable(string DeleteFromOptionsSql)
        {
            bool deleteResults = false;
            using (IFddUtilsHelper fddHelper = new FddUtilsHelper(logger, nativeApiHelper))
            {
                IntPtr connection = fddHelper.StartTransaction();

                if (IsPointerValid(connection))
                {
                    deleteResults = fddHelper.ExecuteSql(connection, DeleteFromOptionsSql);

                    if (!deleteResults)
                    {
                        fddHelper.RollbackTransaction(connection);
                        logger.LogMessage(@"Delete Old SystemProperties: Failed to remove records from the database.");
                        return deleteResults;
                    }

                    deleteResults = fddHelper.CommitTransaction(connection);

                    logger.LogMessage(@"Delete Old SystemProperties: Process finished successfully!");
                }
                else
                {
                    logger.LogMessage(@"Delete Old SystemProperties: Unable to connect to database.");
                }
            }
            return deleteResults;
        }

        /// <summary>
        /// Reads the value under the CdtUtil section and ProcCodeVersion key. It returns true only
        /// for a non-blank value, and errors are logged without a message box.
        /// </summary>
        public bool ReadCdtVersion(out string cdtVersion)
        {
            string SelectFromOptionsSql = @"select optionvalue from admin.options where optionsection = '" + CdtOptionTableSection + @"' and optionkey = '" + CdtVerionOptionTableKey + @"'";
            bool readResult = false;
            cdtVersion = string.Empty;

            try
            {
                using (IFddUtilsHelper fddHelper = new FddUtilsHelper(logger, nativeApiHelper))
                {
                    IntPtr connection = fddHelper.StartTransaction();

                    if (IsPointerValid(connection))
                    {
                        IntPtr results = fddHelper.ExecuteSqlSelect(connection, SelectFromOptionsSql);

                        if (IsPointerValid(results))
                        {
                            // The value is taken as ReadQueryResult returns it, with no trimming
                            // or format check.
                            cdtVersion = fddHelper.ReadQueryResult(connection, results);
                            readResult = !string.IsNullOrWhiteSpace(cdtVersion);
                            fddHelper.CloseCursor(results);
                        }
                        else
                        {
                            logger.LogMessage(@"Read ProcCodeVersion: Connected to database but no ProcCodeVersion found.");
                        }

                        fddHelper.CommitTransaction(connection);
                        logger.LogMessage(@"Read ProcCodeVersion: Process finished successfully!");
                    }
                    else
                    {
                        logger.LogMessage(@"Read ProcCodeVersion: Unable to connect to database to read ProcCodeVersion.");
                    }
                }
            }
            catch (Exception ex)
            {
                if (logger != null)
                {
                    logger.LogMessage(@"ReadCdtVersion function error: " + ex.Message);
                }
            }

            return readResult;
        }

        public bool WriteAutoDownloadMinorEnabledToOptionsTable(bool isEnabled)
        {
            // The literal text True or False is stored, and the read methods hand this text back
            // as is, without parsing.
            string autoDownloadStatusStr = isEnabled ? "True" : "False";
            
            string InsertIntoOptionsSql = @"insert into admin.options (optionsection, optionkey, optionvalue) values ('" + AutoDownloadSettingsOptionTableSection + @"', '" + AutoDownloadMinorEnabledOptionTableKey + @"', '" + autoDownloadStatusStr + @"')";
            string UpdateOptionsSql = @"update admin.options set optionvalue = '" + autoDownloadStatusStr + @"' where optionsection = '" + AutoDownloadSettingsOptionTableSection + @"' and optionkey = '" + AutoDownloadMinorEnabledOptionTableKey + @"'";

            // Shares one transaction routine with the other auto download and auto update writers;
            // only the SQL differs.
            return WriteAutoDownloadSettings(InsertIntoOptionsSql, UpdateOptionsSql);
        }

        /// <summary>
        /// Used by four writers: minor, major, auto updates enabled and the per-machine shown date.
        /// It opens the transaction, runs insert-then-update, and commits or rolls back, returning
        /// false on a failed connection, write, commit or exception.
        /// </summary>
        private bool WriteAutoDownloadSettings(string InsertIntoOptionsSql, string UpdateOptionsSql)
        {
            bool writeSettingsValueToDatabaseResults = false;

            try
            {
                using (IFddUtilsHelper fddHelper = new FddUtilsHelper(logger, nativeApiHelper))
                {
                    IntPtr connection = fddHelper.StartTransaction();

                    if (IsPointerValid(connection))
                    {
                        writeSettingsValueToDatabaseResults = ProcessWriteAutoDownloadSettings(fddHelper, InsertIntoOptionsSql, UpdateOptionsSql, connection);

                        if (!writeSettingsValueToDatabaseResults)
                        {
                            fddHelper.RollbackTransaction(connection);
                            logger.LogMessage(@"Save AutoDownloadSettings: Insert/Update AutoDownloadSettings value failed.");
                        }
                        else
                        {
                            logger.LogMessage(@"Save AutoDownloadSettings: Finalizing Insert/Update AutoDownloadSettings value.");
                            writeSettingsValueToDatabaseResults = fddHelper.CommitTransaction(connection);
                            logger.LogMessage(@"Save AutoDownloadSettings: Process finished successfully!");
                        }
                    }
                    else
                    {
                        logger.LogMessage(@"Save AutoDownloadSettings: Unable to connect to database to Insert/Update AutoDownloadSettings value.");
                    }
                }
            }
            catch (Exception ex)
            {
                if (!StaticFuncs.IsSilentMode)
                {
                    MessageBox.Show(@"WriteAutoDownloadSettings function error: " + ex.Message);
                }
                if (logger != null)
                {
                    logger.LogMessage(@"WriteAutoDownloadSettings function error: " + ex.Message);
                }
            }

            return writeSettingsValueToDatabaseResults;
        }

        /// <summary>
        /// Returns true if the insert or the fallback update succeeds, without ending the
        /// transaction.
        /// </summary>
        private bool ProcessWriteAutoDownloadSettings(IFddUtilsHelper fddHelper, string InsertIntoOptionsSql, string UpdateOptionsSql, IntPtr connection)
        {
            logger.LogMessage(@"Save AutoDownloadSettings: Attempting to set AutoDownloadSettings value.");
            bool writeResult = fddHelper.ExecuteSql(connection, InsertIntoOptionsSql);

            if (!writeResult)
            {
                logger.LogMessage(@"Save AutoDownloadSettings: Record may already exist, attempting to update AutoDownloadSettings value.");
                writeResult = fddHelper.ExecuteSql(connection, UpdateOptionsSql);

                if (writeResult)
                {
                    logger.LogMessage(@"Save AutoDownloadSettings: Update of AutoDownloadSettings value succeeded.");
                }
            }
            else
            {
                logger.LogMessage(@"Save AutoDownloadSettings: Insert of AutoDownloadSettings value succeeded.");
            }

            return writeResult;
        }

        public bool WriteAutoDownloadMajorEnabledToOptionsTable(bool isEnabled)
        {
            string autoDownloadStatusStr = isEnabled ? "True" : "False";

            string InsertIntoOptionsSql = @"insert into admin.options (optionsection, optionkey, optionvalue) values ('" + AutoDownloadSettingsOptionTableSection + @"', '" + AutoDownloadMajorEnabledOptionTableKey + @"', '" + autoDownloadStatusStr + @"')";
            string UpdateOptionsSql = @"update admin.options set optionvalue = '" + autoDownloadStatusStr + @"' where optionsection = '" + AutoDownloadSettingsOptionTableSection + @"' and optionkey = '" + AutoDownloadMajorEnabledOptionTableKey + @"'";

            return WriteAutoDownloadSettings(InsertIntoOptionsSql, UpdateOptionsSql);
        }

        /// <summary>
        /// The single-value reads of this section differ only in key. Each passes its SQL to
        /// ReadAutoDownloadSettings, which hands the value back through the ref parameter.
        /// </summary>
        public bool ReadAutoDownloadMinorEnabledFromOptionsTable(out string autoDownloadMinorEnabled)
        {
            string SelectFromOptionsSql = @"select optionvalue from admin.options where optionsection = '" + AutoDownloadSettingsOptionTableSection + @"' and optionkey = '" + AutoDownloadMinorEnabledOptionTableKey + @"'";
            autoDownloadMinorEnabled = string.Empty;
            return ReadAutoDownloadSettings(ref autoDownloadMinorEnabled, SelectFromOptionsSql);
        }

        public bool ReadAutoDownloadMajorEnabledFromOptionsTable(out string autoDownloadMajorEnabled)
        {
            string SelectFromOptionsSql = @"select optionvalue from admin.options where optionsection = '" + AutoDownloadSettingsOptionTableSection + @"' and optionkey = '" + AutoDownloadMajorEnabledOptionTableKey + @"'";
            autoDownloadMajorEnabled = string.Empty;
            return ReadAutoDownloadSettings(ref autoDownloadMajorEnabled, SelectFromOptionsSql);
        }

        public bool ReadAutoUpdateSettingsEnabled(out string autoUpdateSettingsEnabled)
        {
            string SelectFromOptionsSql = @"select optionvalue from admin.options where optionsection = '" + AutoDownloadSettingsOptionTableSection + @"' and optionkey = '" + AutoUpdateSettingsEnabledOptionTableKey + @"'";
            autoUpdateSettingsEnabled = string.Empty;
            return ReadAutoDownloadSettings(ref autoUpdateSettingsEnabled, SelectFromOptionsSql);
        }
        /// <summary>
        /// Stores the given text as the auto updates value after doubling its quotes. A null
        /// argument stays null after EscapeSqlLiteral and concatenates as an empty string.
        /// </summary>
        public bool WriteAutoUpdateSettingsEnabled(string setToNotifyUserOfChanges)
        {
            string InsertIntoOptionsSql = @"insert into admin.options (optionsection, optionkey, optionvalue) values ('" + AutoDownloadSettingsOptionTableSection + @"', '" + AutoUpdateSettingsEnabledOptionTableKey + @"', '" + EscapeSqlLiteral(setToNotifyUserOfChanges) + @"')";
            string UpdateOptionsSql = @"update admin.options set optionvalue = '" + EscapeSqlLiteral(setToNotifyUserOfChanges) + @"' where optionsection = '" + AutoDownloadSettingsOptionTableSection + @"' and optionkey = '" + AutoUpdateSettingsEnabledOptionTableKey + @"'";
            return WriteAutoDownloadSettings(InsertIntoOptionsSql, UpdateOptionsSql);
        }

        /// <summary>
        /// Returns true when a non-blank value exists under the per-machine key; the value is read
        /// into a local and discarded. For example, machine name LAB'2 gives
        /// AutoUpdatesEnabled_LAB''2 in the SQL, which matches the row WriteAutoUpdateSettingsShown
        /// stores as AutoUpdatesEnabled_LAB'2.
        /// </summary>
        public bool ReadAutoUpdateSettingsShown(string machineName)
        {
            string SelectFromOptionsSql = $"select optionvalue from admin.options where optionsection = '{AutoDownloadSettingsOptionTableSection}' and optionkey = '{AutoUpdateSettingsEnabledOptionTableKey}_{EscapeSqlLiteral(machineName)}'";
            string autoUpdateSettingsEnabled = String.Empty;
            return ReadAutoDownloadSettings(ref autoUpdateSettingsEnabled, SelectFromOptionsSql);
        }

        public bool WriteAutoUpdateSettingsShown(string machineName)
        {
            // The value is today's date as yyyy-MM-dd. A call on a later day overwrites it through
            // the update fallback, so only the most recent date is kept.
            string InsertIntoOptionsSql = $"insert into admin.options (optionsection, optionkey, optionvalue) values ('{AutoDownloadSettingsOptionTableSection}', '{AutoUpdateSettingsEnabledOptionTableKey}_{EscapeSqlLiteral(machineName)}', '{DateTime.Today:yyyy-MM-dd}')";
            string UpdateOptionsSql = $"update admin.options set optionvalue = '{DateTime.Today:yyyy-MM-dd}' where optionsection = '{AutoDownloadSettingsOptionTableSection}' and optionkey = '{AutoUpdateSettingsEnabledOptionTableKey}_{EscapeSqlLiteral(machineName)}'";
            return WriteAutoDownloadSettings(InsertIntoOptionsSql, UpdateOptionsSql);
        }

        /// <summary>
        /// Returns true only for a non-blank value. If no row is read, the ref string keeps the
        /// caller's starting value, which every caller sets to empty.
        /// </summary>
        private bool ReadAutoDownloadSettings(ref string autoDownloadEnabled, string SelectFromOptionsSql)
        {
            bool readResult = false;

            try
            {
                using (IFddUtilsHelper fddHelper = new FddUtilsHelper(logger, nativeApiHelper))
                {
                    IntPtr connection = fddHelper.StartTransaction();

                    if (IsPointerValid(connection))
                    {
                        IntPtr results = fddHelper.ExecuteSqlSelect(connection, SelectFromOptionsSql);

                        if (IsPointerValid(results))
                        {
                            // A blank or whitespace value is still passed back through the ref
                            // parameter, but readResult stays false.
                            autoDownloadEnabled = fddHelper.ReadQueryResult(connection, results);
                            readResult = !string.IsNullOrWhiteSpace(autoDownloadEnabled);
                            fddHelper.CloseCursor(results);
                        }
                        else
                        {
                            logger.LogMessage(@"Read ReadAutoDownload: Connected to database but no ReadAutoDownload found.");
                        }

                        fddHelper.CommitTransaction(connection);
                        logger.LogMessage(@"Read ReadAutoDownload: Process finished successfully!");
                    }
                    else
                    {
                        logger.LogMessage(@"Read ReadAutoDownload: Unable to connect to database to read ReadAutoDownload.");
                    }
                }
            }
            catch (Exception ex)
            {
                if (logger != null)
                {
                    logger.LogMessage(@"ReadAutoDownload function error: " + ex.Message);
                }
            }

            return readResult;
        }

        /// <summary>
        /// Reads the trimmed id1 column of the admin.Rsc row matching the fixed rsctype and idnum
        /// in the SQL. It returns true only when that value is non-blank, and it only logs on
        /// error.
        /// </summary>
        public bool ReadSerialNumber(out string serialNumber)
        {
            string SelectFromOptionsSql = @"select trim(id1) from admin.Rsc where rsctype = 0 and idnum = 1";
            bool readResult = false;
            serialNumber = string.Empty;

            try
            {
                using (IFddUtilsHelper fddHelper = new FddUtilsHelper(logger, nativeApiHelper))
                {
                    IntPtr connection = fddHelper.StartTransaction();

                    if (IsPointerValid(connection))
                    {
                        IntPtr results = fddHelper.ExecuteSqlSelect(connection, SelectFromOptionsSql);

                        if (IsPointerValid(results))
                        {
                            // trim in the SQL removes padding, so a value of only spaces arrives
                            // blank and gives false.
                            serialNumber = fddHelper.ReadQueryResult(connection, results);
                            readResult = !string.IsNullOrWhiteSpace(serialNumber);
                            fddHelper.CloseCursor(results);
                        }
                        else
                        {
                            logger.LogMessage(@"Read Serial Number: Connected to database but no Serial Number found.");
                        }

                        fddHelper.CommitTransaction(connection);
                        logger.LogMessage(@"Read Serial Number: Process finished successfully!");
                    }
                    else
                    {
                        logger.LogMessage(@"Read Serial Number: Unable to connect to database to read Serial Number.");
                    }
                }
            }
            catch (Exception ex)
            {
                if (logger != null)
                {
                    logger.LogMessage(@"ReadSerialNumber function error: " + ex.Message);
                }
            }

            return readResult;
        }

        /// <summary>
        /// Connection and cursor handles are both checked this way; only IntPtr.Zero counts as
        /// invalid.
        /// </summary>
        private bool IsPointerValid(IntPtr pointer)
        {
            return pointer != IntPtr.Zero;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal, so A'B becomes
        /// A''B; null stays null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// An empty prefix mapped to an empty namespace keeps XmlSerializer from adding the xsi and
        /// xsd declarations to the root. The result already has its quotes doubled for SQL, so it
        /// must not go through EscapeSqlLiteral again. On any failure, such as a type XmlSerializer
        /// cannot handle, a fixed message string is returned and would be stored as the option
        /// value.
        /// </summary>
        private string ToXML(object SerializableObject)
        {
            try
            {
                XmlSerializerNamespaces xmlns = new XmlSerializerNamespaces();
                xmlns.Add("", "");

                XmlSerializer xmlSerializer = new XmlSerializer(SerializableObject.GetType());
                using (StringWriter textWriter = new StringWriter())
                {
                    xmlSerializer.Serialize(textWriter, SerializableObject, xmlns);

                    return (textWriter.ToString()).Replace("'", "''");
                }
            }
            catch (Exception)
            {
                return "Unable to convert SerializableObject to XML";
            }
        }

        /// <summary>
        /// Returns null instead of throwing on malformed or mismatched XML, and
        /// ProcessReadSysReqInfoFromOptionsTable uses that null to skip the row. The class
        /// constraint is what allows null as the failure value.
        /// </summary>
        private T FromXML<T>(string xml) where T : class  
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using (var stringReader = new StringReader(xml))
                {
                    return (T)serializer.Deserialize(stringReader);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
