/*
 * Loads fee schedule names, procedure codes and fee amounts from the database, and rewrites fee
 * schedules and insurance payment tables. The constructor loads the schedule names and builds one
 * fee summary per cached procedure code. GetReportData loads one schedule and copies its amounts
 * onto procedure records through a sorted merge. UpdateDatabaseFeeSchedules reads a tab-separated
 * file and inserts or updates fee rows through column mappings. DeleteDatabasePaymentTables and
 * UpdatePaymentTables clear and rebuild per-carrier payment rows from fee amounts scaled by
 * coverage percents, and the coverage rows are cached in a field after their first load.
 */
using InsCarrierRecord = Rallato.PORep.InsCarrierRecord;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.PORep.Finance;
using Rallato.PORep.Misc;
using Rallato.PORep.Misc.Guestimate;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Shared.Nondb;
using Rallato.PORep;
using System.Linq;

namespace ChangeFees
{
    public class DatabaseData
    {
        #region class variables

        public EntityCollection<FeeScheduleNamesRecord> FeeScheduleNames { get; set; }

        public EntityCollection<ProcCodeRecord> ProcCodeRecords { get; set; }

        public EntityCollection<FeeschedRecord> FeeScheduleAmounts { get; set; }
        /// <summary>
        /// Holds the schedule id last passed to LoadDatabaseData; it is zero until that method
        /// runs.
        /// </summary>
        private short m_feeNumber;

        public List<InsCarrierRecord> InsRecordList { get; set; }

        /// <summary>
        /// Stays null until GetInsPaymentPercent first loads it, then is reused for the life of
        /// this object, so coverage changes made later in the database are not seen.
        /// </summary>
        private EntityCollection<InsTab2Record> coverages;

        /// <summary>
        /// Initialized here so that the Clear call in LoadProcFeeScheduleData works on the first
        /// call.
        /// </summary>
        public List<FeeScheduleFeeInfo> FeeScheduleFeeData { get; set; } = new List<FeeScheduleFeeInfo>();

        #endregion

        #region constructor methods

        /// <summary>
        /// Both loads run here, so creating an instance reads from the database at once.
        /// </summary>
        public DatabaseData()
        {
            m_feeNumber = 0;
            GetFeeScheduleNames();
            LoadProcFeeScheduleData();
        }

        #endregion

        #region private methods

        private void GetFeeScheduleNames()
        {
            FeeScheduleNames = EntityCollection<FeeScheduleNamesRecord>.LoadAll();
            FeeScheduleNames.Sort();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Any exception from loading or sorting is shown in a message box and not rethrown, so
        /// callers cannot tell whether the data was filled.
        /// </summary>
        public void GetReportData(MainForm mainDialog, short feeGuideNumber)
        {
            try
            {
                LoadDatabaseData(feeGuideNumber);

                foreach (ProcCodeRecord procCode in ProcCodeRecords)
                {
                    // The flag is set on every record because Sort compares records pairwise, and
                    // the merge in FillProcCodeRecs needs this order.
                    procCode.CompareByProcCode = true;
                }

                ProcCodeRecords.Sort();
                FillProcCodeRecs();

                foreach (ProcCodeRecord procCode in ProcCodeRecords)
                {
                    procCode.CompareByProcCode = false;
                }

                // Sorts again with the flag cleared, putting the records back into their default
                // order after the amounts have been copied.
                ProcCodeRecords.Sort();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        public void LoadDatabaseData(short feeGuideNumber)
        {
            ProcCodeRecords = ProcCodeRecord.LoadByMulticode(false);

            m_feeNumber = feeGuideNumber;
            FeeScheduleAmounts = FeeschedRecord.LoadBySchedId(feeGuideNumber);
            FeeScheduleAmounts.Sort();
        }

        /// <summary>
        /// Merge walk that only finds matches when both collections are in ascending order of code
        /// id. For procedure ids 3, 5, 8 and fee ids 3, 4, 8: 3 matches, then 4 is skipped and 5
        /// finds no fee, then 8 matches. A record with no matching fee keeps whatever Amount it
        /// already had.
        /// </summary>
        private void FillProcCodeRecs()
        {
            int j = 0;
            for (int i = 0; i < ProcCodeRecords.Count; i++)
            {
                while (j < FeeScheduleAmounts.Count && FeeScheduleAmounts[j].ProcCodeId < ProcCodeRecords[i].CodeId)
                    j++;
                if (j < FeeScheduleAmounts.Count && ProcCodeRecords[i].CodeId == FeeScheduleAmounts[j].ProcCodeId)
                {
                    ProcCodeRecords[i].Amount = FeeScheduleAmounts[j].Amount;
                    // Moves past the matched fee row, so a second row with the same code id is
                    // skipped by the next while loop.
                    j++;
                }
            }
        }

        /// <summary>
        /// Only carriers whose FeeSchedule is above zero have their payment rows deleted, and
        /// InsRecordList is replaced with all carriers as a side effect.
        /// </summary>
        public void DeleteDatabasePaymentTables(UpdateProgressTextCallback progressCallback)
        {
            Manager manager = new Manager();
            Connection connection = manager.CreateConnection();
            connection.Open();
            InsRecordList = InsCarrierRecord.LoadAll();
            foreach (InsCarrierRecord insRec in InsRecordList)
            {
                if (insRec.FeeSchedule > 0)
                {
                    progressCallback($"Deleting payment table records for '{insRec.CompanyName}'");
                    Gues_da2Record.DeleteGuestimateRecords(connection, insRec.CarrierId);
                }
            }
            connection.Close();
        }

        /// <summary>
        /// For each carrier with a fee schedule, and each procedure code outside category 999, the
        /// fee amount is scaled by the coverage percent. A row is inserted only when both the
        /// percent and the result are nonzero.
        /// </summary>
        public void UpdatePaymentTables(UpdateProgressTextCallback progressCallback)
        {
            decimal payment;
            int percentPay = 0;
            Manager manager = new Manager();
            Connection connection = manager.CreateConnection();
            connection.Open();
            EntityCollection<FeeschedRecord> feeSchedules = FeeschedRecord.LoadAllSortedByCodeId_SchedId(connection);
            InsRecordList = InsCarrierRecord.LoadInsCarriersWithFeeSched(connection);
            var procCodes = RallatoSysCache.ProcedureCodes.All.Where(procCodeRec => procCodeRec.Category != 999);

            foreach (InsCarrierRecord insRec in InsRecordList)
            {
                if (insRec.FeeSchedule != 0)
                {
                    foreach (ProcedureCodeRecord procCodeRecord in procCodes)
                    {
                        progressCallback($"Adding new payment table records for '{insRec.CompanyName}': {procCodeRecord.ADACode}");
                        decimal amount = 0;

                        // All matches share one ProcCodeId, so the stable OrderBy keeps the loaded
                        // order, and First takes the earliest matching row.
                        var matchingSchedules = feeSchedules.Where(feeSched => feeSched.FeeSchedCategoryId == insRec.FeeSchedule && feeSched.ProcCodeId == procCodeRecord.CodeId).OrderBy(feeSched => feeSched.ProcCodeId);
                        if (matchingSchedules.Any())
                        {
                            amount = matchingSchedules.First().Amount;
                            Gues_da2Record guesRec = new Gues_da2Record()
                            {
                                ADACode = procCodeRecord.ADACode,
                                Amount = amount,
                                InsId = insRec.CarrierId,
                                
                                Dirty = true,
                            };

                            decimal InsPaymentPercent = GetInsPaymentPercent(connection, insRec.InsuranceTableId, guesRec.ADACode);

                            if (InsPaymentPercent != 0)
                            {
                                // The percent is cut to a whole number: 62.5 becomes 62.
                                percentPay = (int)InsPaymentPercent;
                                // For an amount of 120.00 and a percent of 62, the result is
                                // 120.00 * 62 / 100 = 74.40.
                                payment = guesRec.Amount * percentPay / 100;
                                guesRec.Amount = payment;
                                if (guesRec.Amount != 0)
                                    guesRec.Insert(connection);
                            }
                        }
                    }
                }
            }
            connection.Close();
        }

        /// <summary>
        /// Returns the PercentPay of the first coverage row for this insurance table whose BegProc
        /// to EndProc range contains the code. It returns 0 when no row matches or when no coverage
        /// rows could be loaded.
        /// </summary>
        public decimal GetInsPaymentPercent(Connection con, int InsID, string AdaCode)
        {
            decimal percentPay = default;
            if (coverages == null)
            {
                coverages = InsTab2Record.LoadAll(con);
                // The field stays null in this case, so the next call tries the load again.
                if (coverages == null)
                {
                    return 0;
                }
            }
            // Ranges are compared as strings, so codes only fall in the right range when they have
            // the same width, for example "01110" between "01000" and "01999".
            var matchingCoverage = coverages.Where(coverageEntry => coverageEntry.InsTabId == InsID && AdaCode.CompareTo(coverageEntry.BegProc) >= 0 && AdaCode.CompareTo(coverageEntry.EndProc) <= 0);
            if (matchingCoverage.Any())
            {
                InsTab2Record entry = matchingCoverage.ElementAt(0);
                // Checks the same range again, this time case-insensitive and culture-invariant,
                // so the percent is set only when both comparisons agree.
                if (String.Compare(AdaCode, entry.BegProc, true, CultureInfo.InvariantCulture) >= 0 && String.Compare(AdaCode, entry.EndProc, true, CultureInfo.InvariantCulture) <= 0)
                {
                    percentPay = entry.PercentPay;
                }
            }
            return percentPay;
        }

        /// <summary>
        /// Each line of the file holds an ADA code and then fee columns numbered from 1. The
        /// mappings send each column to one or more fee schedule ids, and every matching schedule
        /// row is inserted or updated.
        /// </summary>
        public void UpdateDatabaseFeeSchedules(string feeDataFileName, List<ColumnFeeToPelneroMapping> mappings, UpdateProgressTextCallback progressCallback)
        {
            string dataPath = RegFuncs.GetDatabasePath();

            Manager manager = new Manager();
            using (Connection connection = manager.CreateConnection())
            {
                connection.Open();

                EntityCollection<FeeschedRecord> feeSchedules = FeeschedRecord.LoadAllSortedByCodeId_SchedId(connection);

                using (StreamWriter outfile = new StreamWriter(dataPath + "Output.log"))
                {
                    using (StreamReader file = new StreamReader(dataPath + feeDataFileName))
                    {
                        string str;
                        while ((str = file.ReadLine()) != null)
                        {
                            if (str.Length == 0)
                            {
                                continue;
                            }
                            // Empty cells between tabs are dropped, so the values after a blank
                            // cell move to lower column numbers.
                            string[] sarray = str.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            if (sarray.Length == 0)
                            {
                                continue;
                            }
                            // Pads short codes with leading zeros to five characters: "120"
                            // becomes "00120".
                            string adaCode = sarray[0].PadLeft(5, '0');

                            ProcedureCodeRecord procCode = RallatoSysCache.ProcedureCodes.LookUpByADACode(adaCode);
                            if (procCode == null)
                            {
                                continue;
                            }

                            // Index 0 stays null because column 0 holds the code, and both loops
                            // below start at 1.
                            List<int>[] insFeeId = new List<int>[sarray.Length];
                            for (int k = 1; k < sarray.Length; k++)
                            {
                                insFeeId[k] = new List<int>();
                            }

                            foreach (ColumnFeeToPelneroMapping mapping in mappings)
                            {

                                // A mapping whose column is outside 1 to the last field of this
                                // line is ignored for that line.
                                if (mapping.ColumnFeeNumber > 0 && mapping.ColumnFeeNumber < sarray.Length)
                                {
                                    insFeeId[mapping.ColumnFeeNumber].Add(mapping.PelneroFeeId);
                                }
                            }

                            progressCallback($"Updating fee schedules for code:{procCode.ADACode}");

                            decimal[] amount = new decimal[sarray.Length];
                            for (int k = 1; k < sarray.Length; k++)
                            {
                                if (insFeeId[k].Count > 0)
                                {
                                    try
                                    {
                                        // Parsing uses the current culture, and a value that
                                        // cannot be parsed becomes 0.
                                        amount[k] = decimal.Parse(sarray[k]);
                                    }
                                    catch
                                    {
                                        amount[k] = 0;
                                    }
                                }
                                else
                                {
                                    amount[k] = 0;
                                }
                            }


                            // The highest column index, so the loop below covers 1 to n inclusive.
                            int n = sarray.Count() - 1;
                            // The fee rows are filtered from the list loaded once before the file
                            // was read, so rows inserted during this run are not in it.
                            var matchingSchedules = feeSchedules.Where(feeSched => feeSched.ProcCodeId == procCode.CodeId).OrderBy(feeSched => feeSched.FeeSchedCategoryId);

                            for (short j = 1; j <= n; j++)
                            {
                                if (insFeeId[j].Count == 0)
                                {
                                    continue;
                                }
                                foreach (int pelneroFeeId in insFeeId[j])
                                {
                                    var matchingFeeRecords = matchingSchedules.ToList().Where(feeRec => feeRec.FeeSchedCategoryId == pelneroFeeId);
                                    if (!matchingFeeRecords.Any())
                                    {
                                        // When no row exists yet, a new row is inserted, and a
                                        // negative amount is stored as 0.
                                        FeeschedRecord feeRecord =
                                        new FeeschedRecord
                                        {
                                            Amount2 = 0,
                                            Amount = amount[j] < 0 ? 0 : amount[j],
                                            FeeSchedCategoryId = (short)pelneroFeeId,
                                            ProcCodeId = procCode.CodeId,
                                        };
                                        feeRecord.Insert(connection);
                                    }
                                    else
                                    {
                                        FeeschedRecord feeRecord = matchingFeeRecords.First();
                                        // A negative amount leaves the existing row unchanged.
                                        if (amount[j] >= 0)
                                        {
                                            feeRecord.Amount = amount[j];
                                            // The row is written only when the record reports that
                                            // it is Dirty.
                                            if (feeRecord.Dirty)
                                            {
                                                feeRecord.Update(connection);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        file.Close();
                    }
                    outfile.Close();
                }
                connection.Close();
            }
        }

        /// <summary>
        /// Rebuilds the payment rows without deleting any first; DeleteDatabasePaymentTables has to
        /// be called separately to clear them.
        /// </summary>
        public void UpdateDatabasePaymentTables(UpdateProgressTextCallback progressCallback)
        { 
            UpdatePaymentTables(progressCallback);
        }

        /// <summary>
        /// Returns 0 when the code is not in the procedure code cache.
        /// </summary>
        public int GetProcCodeId(string ADACode)
        {
            ProcedureCodeRecord procCode = RallatoSysCache.ProcedureCodes.LookUpByADACode(ADACode);
            if (procCode != null)
            {
                return procCode.CodeId;
            }
            else
                return 0;
        }

        /// <summary>
        /// Builds one entry for every cached procedure code, category 999 included, and sets fees
        /// in ascending schedule id order. Clearing first keeps repeated calls from adding
        /// duplicates.
        /// </summary>
        public void LoadProcFeeScheduleData()
        {
            FeeScheduleFeeData.Clear();
            Manager manager = new Manager();
            using (Connection connection = manager.CreateConnection())
            {
                connection.Open();

                var AllFeeSchedules = FeeschedRecord.LoadAllSortedByCodeId_SchedId(connection);
                foreach (ProcedureCodeRecord procRec in RallatoSysCache.ProcedureCodes.All)
                {

                    FeeScheduleFeeInfo info = new FeeScheduleFeeInfo(procRec.CodeId, procRec.ADACode);

                    var matchingPaySchedules = AllFeeSchedules.Where(feeSched => feeSched.ProcCodeId == procRec.CodeId).OrderBy(feeSched => feeSched.FeeSchedCategoryId);
                    foreach (FeeschedRecord paySched in matchingPaySchedules)
                    {
                        info.SetFee(paySched.FeeSchedCategoryId, paySched.Amount);
                    }
                    FeeScheduleFeeData.Add(info);
                }
            }
        }
        /// <summary>
        /// Returns the same list instance, so a later LoadProcFeeScheduleData call clears and
        /// refills the list that callers already hold.
        /// </summary>
        public List<FeeScheduleFeeInfo> GetAllFeeInfo()
        {
            return FeeScheduleFeeData;
        }
        #endregion
    }
}
