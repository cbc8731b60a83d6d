/*
 * Replaces a patient's problem list in a temporary problems table. Old rows are removed through a
 * stored procedure, then the new problems are inserted one by one inside a transaction. Saving
 * requires a major database version of 8 or higher from SetVersionInfo, so Save returns false
 * until SetVersionInfo is called with such a version. The single-problem Save wraps its argument
 * in a list and uses the list overload. Get and GetPending throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;

using BRIVINO.ePrescribe.Common;
using BRIVINO.ePrescribe.Data.Common;
using CommandType = System.Data.CommandType;


namespace BRIVINO.ePrescribe.Data.DorroNia
{
    internal class ProblemsDAL : TableDAL, IProblemDAL
    {
        private const string ERX_DELETE_OLD_PROBLEMS = "SP_ERX_DELETE_OLD_PROBLEMS";
        /// <summary>
        /// Only the major version is read, by NeedToSave; it starts at 0.
        /// </summary>
        private int _MajorDBVer = 0;
        private int _MinorDBVer = 0;
        private int _ReleaseDBVer = 0;
        private int _BuildDBVer = 0;

        public void SetVersionInfo(int majorver, int minorVer, int releaseVer, int buildVer)
        {
            this._MajorDBVer = majorver;
            this._MinorDBVer = minorVer;
            this._ReleaseDBVer = releaseVer;
            this._BuildDBVer = buildVer;
        }

        public bool NeedToSave()
        {
            bool retVal = false;
            if (_MajorDBVer >= 8)
            {
                retVal = true;
            }

            return retVal;
        }

        // Not suitable for PM integration
        public Problem Get(string primaryKey)
        {
            throw new NotSupportedException();
        }

        // Not suitable for PM integration
        public List<Problem> GetPending(string patientId)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Deletes through its own command with no transaction, so the deletion stays even when the
        /// later inserts roll back. It returns true only when exactly one row was removed, and Save
        /// ignores the result.
        /// </summary>
        private bool CleanTemporaryTable(Problem problem)
        {
            if (deConnection.State == ConnectionState.Open)
            {
                using (SqlCommand dbCommand = deConnection.CreateCommand())
                {
                    SqlParameter[] dbParams = new SqlParameter[2];
                    dbCommand.CommandText = ERX_DELETE_OLD_PROBLEMS;

                    dbCommand.CommandType = CommandType.StoredProcedure;
                    dbParams[0] = new SqlParameter("@PatientId", problem.PatientID);
                    dbParams[1] = new SqlParameter("@PatientDb", problem.PatientDB);

                    dbCommand.Parameters.AddRange(dbParams);

                    var ret = dbCommand.ExecuteNonQuery() == 1;

                    return ret;
                }
            }
            else
            {
                TraceLog.LogError("ProblemDAL.CleanTemporaryTable: Connection is not open.");
                return false;
            }
        }

        private DateTime GetDefaultDate(DateTime dateTime)
        {
            return new DateTime();
        }

        public bool Save(Problem problem)
        {
            var problems = new List<Problem>();
            problems.Add(problem);
            return Save(problems);
        }

        public bool Save(IList<Problem> problems)
        {
            var ret = true;
            // A null or empty list counts as success and is checked before the version, so it
            // returns true even when saving is disabled.
            if (problems == null || !problems.Any())
            {
                return true;
            }
            if (!NeedToSave())
            {
                return false;
            }

            if (deConnection.State == ConnectionState.Open)
            {
                // Only the first problem's PatientID and PatientDB select the rows to clear;
                // problems for other patients in the same list clear nothing.
                CleanTemporaryTable(problems.First());
                using (SqlTransaction trans = deConnection.BeginTransaction())
                {
                    using (SqlCommand dbCommand = deConnection.CreateCommand())
                    {
                        // The command must be enlisted in the transaction open on this connection,
                        // or execution throws.
                        dbCommand.Transaction = trans;
                        dbCommand.CommandType = CommandType.Text;
                        dbCommand.CommandText = "INSERT INTO DDB_TEMPORARY_PROBLEM (PatientId, PatientDb, ePrescribeId, OnSet, [Type], [Description], ICD9, ICD10, Active, SourceSystem, OperatorId, OperatorDb) VALUES(@PatientId, @PatientDb, @ePrescribeId, @OnSet, @Type, @Description, @ICD9, @ICD10, @Active, @SourceSystem, @OperatorId, @OperatorDb);";

                        // Parameters are declared once with fixed types, and their values are
                        // rebound for each problem, so the indexes used in the loop must follow
                        // this order.
                        dbCommand.Parameters.Add("@PatientId", SqlDbType.Int);
                        dbCommand.Parameters.Add("@PatientDb", SqlDbType.Int);
                        dbCommand.Parameters.Add("@ePrescribeId", SqlDbType.UniqueIdentifier);
                        dbCommand.Parameters.Add("@OnSet", SqlDbType.DateTime);
                        dbCommand.Parameters.Add("@Type", SqlDbType.NVarChar);
                        dbCommand.Parameters.Add("@Description", SqlDbType.NVarChar);
                        dbCommand.Parameters.Add("@ICD9", SqlDbType.NVarChar);
                        dbCommand.Parameters.Add("@ICD10", SqlDbType.NVarChar);
                        dbCommand.Parameters.Add("@Active", SqlDbType.Bit);
                        dbCommand.Parameters.Add("@SourceSystem", SqlDbType.NVarChar);
                        dbCommand.Parameters.Add("@OperatorId", SqlDbType.NVarChar);
                        dbCommand.Parameters.Add("@OperatorDb", SqlDbType.NVarChar);

                        try
                        {
                            foreach (var problem in problems)
                            {
                                dbCommand.Parameters[0].Value = problem.PatientID;
                                dbCommand.Parameters[1].Value = problem.PatientDB;
                                dbCommand.Parameters[2].Value = problem.ePrescribeId;
                                dbCommand.Parameters[3].Value = problem.Onset;
                                dbCommand.Parameters[4].Value = problem.Type;
                                dbCommand.Parameters[5].Value = problem.Description;
                                // A null ICD9 or ICD10 code is stored as NULL; the other fields
                                // are passed as they are.
                                dbCommand.Parameters[6].Value = (object)problem.ICD9 ?? DBNull.Value;
                                dbCommand.Parameters[7].Value = (object)problem.ICD10 ?? DBNull.Value;
                                dbCommand.Parameters[8].Value = problem.Active;
                                dbCommand.Parameters[9].Value = problem.SourceSystem;
                                dbCommand.Parameters[10].Value = problem.LocalUserID;
                                dbCommand.Parameters[11].Value = problem.LocalUserDB;


                                var i = dbCommand.ExecuteNonQuery();
                                // Any count other than one aborts the loop, and the catch then
                                // rolls back every insert made so far and makes Save return false.
                                if (i != 1)
                                {
                                    throw new InvalidProgramException();
                                }
                            }
                            // Commit happens only after every problem inserted exactly one row, so
                            // the inserts are all-or-nothing.
                            trans.Commit();
                        }
                        catch (Exception ee)
                        {
                            // Errors are logged and swallowed; the caller sees only the false
                            // result.
                            TraceLog.LogError("ProblemsDAL.Save Error:  " + ee.Message);
                            trans.Rollback();
                            ret = false;
                        }
                    }
                }
            }
            else
            {
                TraceLog.LogError("ProblemsDAL.Save: Connection is not open.");
                ret = false;
            }

            // When the connection is closed, this returns false because nothing was written.
            return ret;
        }
    }
}
