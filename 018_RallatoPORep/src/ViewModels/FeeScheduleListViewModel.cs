/*
 * Backs a fee schedule picker and a fee schedule export. LoadData reads the schedule names into a
 * two-column DataTable, and ApplyFilter exposes a name-filtered view of it as FilteredSchdTable.
 * FeeScheduleReport rebuilds a set of shared lists and dictionaries on every call: it loads
 * schedules, then procedures, then fees on one connection, fills a table from them, and writes one
 * quoted, delimited line per procedure. Further methods count database rows to tell whether a
 * schedule is blank or attached to providers, patients or insurance carriers, and read or write
 * the office default schedule option.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using Rallato.Persist.Common;
using Rallato.PORep.Finance;
using Rallato.PORep.Misc;


namespace Rallato.PORep.ViewModels
{
    public class FeeScheduleListViewModel : IFeeScheduleListViewModel
    {
        #region ctor and ~dtor

        public FeeScheduleListViewModel(IConnectionDao connectionDao)
        {
            this.connectionDao = connectionDao;
        }

        #endregion

        private readonly IConnectionDao connectionDao;
        /// <summary>
        /// Filled by LoadData and keyed by schedule id. It is null until LoadData runs, so
        /// GetFeeScheduleNames depends on that call.
        /// </summary>
        private Dictionary<int, FeeScheduleNamesRecord> _feeSchedNameRecords;

        /// <summary>
        /// Raised only by the FeeScheduleId setter; replacing FilteredSchdTable raises nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region Tuples and constants

        private readonly string TableName = "Fee Schedules";
        /// <summary>
        /// Format for a DataTable.Select expression: {0} is the column name and {1} the filter
        /// text. The result is a contains-match such as Name LIKE '%den%'.
        /// </summary>
        private readonly string SelectString = "{0} LIKE '%{1}%'";
        /// <summary>
        /// Always empty, so every LoadData call reapplies an empty filter and drops any earlier
        /// filter text.
        /// </summary>
        private readonly string LastFilterString = string.Empty;

        /// <summary>
        /// Item1 is the DataTable column name, and Item2 is the record property read by reflection
        /// to fill that column.
        /// </summary>
        public static readonly Tuple<string, string> Column1 = new Tuple<string, string>("#", "FeeScheduleId");
        public static readonly Tuple<string, string> Column2 = new Tuple<string, string>("Name", "DisplayName");

        #endregion

        private DataTable _feeScheduleTable;
        private int selectedFeeScheduleId = 0;

        #region Properties

        public DataTable FilteredSchdTable { get; set; }
        public int FeeScheduleId
        {
            get { return selectedFeeScheduleId; }
            set
            {
                // Assigning the current id raises no PropertyChanged.
                if (selectedFeeScheduleId == value)
                    return;

                selectedFeeScheduleId = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("FeeScheduleId"));
            }
        }

        #endregion

        #region Public Functions

        public void LoadData()
        {
            LoadData(false);
        }

        /// <summary>
        /// Replaces the cached records and rebuilds the table from scratch. Each row's values are
        /// read from the record by reflection, so the properties named in Column1 and Column2 must
        /// exist on FeeScheduleNamesRecord, and FeeScheduleId must convert to the short column.
        /// </summary>
        public void LoadData(bool includeBlank)
        {
            _feeSchedNameRecords = new FeeScheduleNamesRecord().LoadAll(includeBlank);

            _feeScheduleTable = new DataTable(TableName);
            _feeScheduleTable.Columns.Add(new DataColumn(Column1.Item1, typeof(short)));
            _feeScheduleTable.Columns.Add(new DataColumn(Column2.Item1, typeof(string)));

            foreach (var feeSchedId in _feeSchedNameRecords.Keys)
            {
                var record = _feeSchedNameRecords[feeSchedId];
                var row = _feeScheduleTable.NewRow();
                row[Column1.Item1] = record.GetType().GetProperty(Column1.Item2).GetValue(record, null);
                row[Column2.Item1] = record.GetType().GetProperty(Column2.Item2).GetValue(record, null);

                _feeScheduleTable.Rows.Add(row);
            }

            ApplyFilter(LastFilterString);
        }

        /// <summary>
        /// If every row matches, FilteredSchdTable becomes the source table itself rather than a
        /// copy. Otherwise it is a new table with the same schema holding copies of the matching
        /// rows; for example, 5 schedules and the filter den matching 2 of them give a 2-row table.
        /// </summary>
        public void ApplyFilter(string filterText)
        {
            var rows = GetFeeScheduleFilteredList(filterText);
            if (rows.Length != _feeScheduleTable.Rows.Count)
            {
                var filteredTable = _feeScheduleTable.Clone();
                filteredTable.Rows.Clear();
                foreach (DataRow row in rows)
                {
                    filteredTable.ImportRow(row);
                }

                FilteredSchdTable = filteredTable;
                return;
            }

            FilteredSchdTable = _feeScheduleTable;
        }

        private DataRow[] GetFeeScheduleFilteredList(string filterText)
        {
            try
            {
                // Single quotes are doubled so text such as Doctor's stays inside the expression's
                // string literal. A null filter becomes empty, and the resulting pattern matches
                // every non-null name.
                var selection = string.Format(SelectString, Column2.Item1, (filterText ?? string.Empty).Replace("'", "''"));
                return _feeScheduleTable.Select(selection);
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error was encountered while parsing filter string: " + ex.Message);
                // Any exception from Select, such as a pattern the expression parser rejects,
                // falls back to all rows, so a bad filter shows the full list.
                return _feeScheduleTable.Select();
            }
        }

        /// <summary>
        /// Returns one name per requested id, in input order, and uses Unnamed for any id that
        /// LoadData did not load. Duplicate ids in the input produce duplicate names.
        /// </summary>
        public List<string> GetFeeScheduleNames(List<int> selectedFeeIDs)
        {
            var names = new List<string>();

            foreach (int feeId in selectedFeeIDs)
            {
                if (_feeSchedNameRecords.ContainsKey(feeId))
                {
                    names.Add(_feeSchedNameRecords[feeId].Name);
                    continue;
                }

                names.Add("Unnamed");
            }

            return names;
        }

        #endregion

        #region FeeScheduleReport

        private List<ProcedureCodeRecord> procCodes;
        private DataTable FeeDataTable;

        private List<int> selectedFeeSchedules = new List<int>();
        private readonly string ProcedureColumn = "Procedure_Code";
        private readonly string AbbrevDescription = "Abbrev Description";
        private readonly string FullDescription = "Description";
        private readonly string FeeScheduleName = "FeeName";

        /// <summary>
        /// Holds one dictionary per selected schedule, in the same order as selectedFeeSchedules
        /// and FeeSchedules. Each dictionary maps a procedure id to the formatted fee text for that
        /// schedule.
        /// </summary>
        private readonly List<Dictionary<int, string>> FeeData = new List<Dictionary<int, string>>();
        private readonly Dictionary<int, string> ProcIDtoADA = new Dictionary<int, string>();
        private readonly Dictionary<int, string> ProcIDtoAbrvDesc = new Dictionary<int, string>();
        private readonly Dictionary<int, string> ProcIDtoFullDesc = new Dictionary<int, string>();
        private readonly List<FeeScheduleNamesRecord> FeeSchedules = new List<FeeScheduleNamesRecord>();

        /// <summary>
        /// Must run after LoadFeeSchedules, because it indexes FeeData by schedule position.
        /// Procedures with Condition 1, DiagnosticFlag 1 or multi-code enabled are skipped. Each
        /// remaining procedure gets a "0" fee in every schedule and has its code and descriptions
        /// recorded, so it appears in the report even when no schedule prices it.
        /// </summary>
        private void LoadProceduresIntoDictionary(IConnection conn)
        {
            procCodes = conn.GetEntities<ProcedureCodeRecord>();

            foreach (var proc in procCodes)
            {
                if ((proc.Condition == 1) || (proc.DiagnosticFlag == 1))
                    continue;

                if (proc.MultiCodeEnabled == true)
                    continue;

                int cnt = 0;
                foreach (int i in selectedFeeSchedules)
                {
                    if (!FeeData[cnt].ContainsKey(proc.CodeId))
                        FeeData[cnt][proc.CodeId] = "0";
                    cnt++;
                }

                ProcIDtoADA[proc.CodeId] = proc.ADACode;
                ProcIDtoAbrvDesc[proc.CodeId] = proc.AbbrevDesc;
                ProcIDtoFullDesc[proc.CodeId] = proc.Description;
            }
        }

        /// <summary>
        /// Adds one FeeSchedules entry and one empty FeeData dictionary per selected id, keeping
        /// their indexes aligned. An id with no stored name record gets a new record carrying only
        /// the id, so its fees are still fetched.
        /// </summary>
        private void LoadFeeSchedules(IConnection conn)
        {
            foreach (int scheduleID in selectedFeeSchedules)
            {
                var feeScheduleNameRecord = conn.GetEntity<FeeScheduleNamesRecord>(scheduleID);
                if (feeScheduleNameRecord == null)
                {
                    feeScheduleNameRecord = new FeeScheduleNamesRecord
                    {
                        FeeScheduleId = (short)scheduleID
                    };
                }

                FeeSchedules.Add(feeScheduleNameRecord);
                FeeData.Add(new Dictionary<int, string>());
            }
        }

        /// <summary>
        /// scheduleIndex walks FeeSchedules in order, so each schedule's fee rows land in the
        /// FeeData dictionary at the same position. The office fees are read once and shared by all
        /// schedules.
        /// </summary>
        private void UpdateFeesInDictionary(IConnection conn)
        {
            var scheduleIndex = 0;
            var officeFees = GetOfficeFees(conn);
            foreach (var feeSchedule in FeeSchedules)
            {
                var feeRecords = conn.GetEntities<FeeschedRecord>("SelBySchedId", feeSchedule.FeeScheduleId);
                UpdateFeeRecords(scheduleIndex, officeFees, feeRecords);
                scheduleIndex++;
            }
        }

        private void UpdateFeeRecords(int index, List<FeeschedRecord> officeFees, List<FeeschedRecord> feeRecords)
        {
            foreach (FeeschedRecord fr in feeRecords)
            {
                // Fee rows for procedures excluded by LoadProceduresIntoDictionary have no seeded
                // key and are skipped, which keeps the same procedure set in every column.
                if (!FeeData[index].ContainsKey(fr.ProcCodeId))
                    continue;

                // An office-fee row shows the office schedule's amount for the same procedure, or
                // 0.00 if that schedule has none, followed by an asterisk: 1234.5 becomes
                // "1,234.50*". A direct fee of 1234.5 becomes "1,234.50".
                if (fr.UseOfficeFee)
                {
                    var officeFee = officeFees.FirstOrDefault(rec => rec.ProcCodeId == fr.ProcCodeId);
                    var feeAmt = officeFee == null ? 0.0M : officeFee.Amount;

                    FeeData[index][fr.ProcCodeId] = string.Format("{0:#,##0.00}*", feeAmt);
                }
                else
                    FeeData[index][fr.ProcCodeId] = string.Format("{0:#,##0.00}", fr.Amount);
            }
        }

        /// <summary>
        /// Starts from schedule 1 when the FeeSchedule/OfficeDefault option is absent.
        /// short.TryParse writes 0 to its out value on failure, so a non-numeric option value
        /// selects schedule 0, not 1.
        /// </summary>
        private List<FeeschedRecord> GetOfficeFees(IConnection conn)
        {
            short officeDefaultFee = 1;
            var optionsFee = conn.GetEntity<OptionsRecord>("FeeSchedule", "OfficeDefault");
            if (optionsFee != null)
                short.TryParse(optionsFee.Optionvalue, out officeDefaultFee);

            return conn.GetEntities<FeeschedRecord>("SelBySchedId", officeDefaultFee);
        }

        /// <summary>
        /// Columns are the code, the abbreviated description and the full description, then one
        /// FeeName column per selected id; ids 2 and 5, for example, give FeeName2 and FeeName5. A
        /// repeated id would produce a duplicate column name, which Columns.Add rejects.
        /// </summary>
        private void PopulateDataTable()
        {
            FeeDataTable = new DataTable(TableName);
            FeeDataTable.Columns.Add(ProcedureColumn);
            FeeDataTable.Columns.Add(AbbrevDescription);
            FeeDataTable.Columns.Add(FullDescription);

            foreach (int id in selectedFeeSchedules)
                FeeDataTable.Columns.Add(FeeScheduleName + id.ToString());

            // Builds one row per kept procedure: three text fields followed by the fee text from
            // each schedule's dictionary at the same index. Every key there was seeded with "0".
            foreach (int index in ProcIDtoADA.Keys)
            {
                var cnt = 3;
                var row = new string[3 + selectedFeeSchedules.Count];
                row[0] = ProcIDtoADA[index];
                row[1] = ProcIDtoAbrvDesc[index];
                row[2] = ProcIDtoFullDesc[index];

                for (int i = 0; i < selectedFeeSchedules.Count; ++i)
                {
                    row[cnt] = FeeData[i][index];
                    cnt++;
                }

                FeeDataTable.Rows.Add(row);
            }
        }

        #region Devoid of feeschedule checks

        public bool ScheduleIsBlank(int id)
        {
            return IsFeeScheduleBlank(id);
        }

        /// <summary>
        /// Relies on the Provider default of IsFeeScheduleAttached.
        /// </summary>
        public bool ScheduledAttachedToProvider(int id)
        {
            return IsFeeScheduleAttached(id);
        }

        public bool ScheduleAttachedToPatient(int id)
        {
            return IsFeeScheduleAttached(id, ScheduleAttachmentType.Patient);
        }

        public bool ScheduleAttachedToInsurance(int id)
        {
            return IsFeeScheduleAttached(id, ScheduleAttachmentType.Insurance);
        }

        private enum ScheduleAttachmentType
        {
            Insurance,
            Patient,
            Provider
        };

        /// <summary>
        /// A schedule counts as blank only when none of its feeschedule rows has an amount above
        /// zero and no feeschedulenames row exists for it. A named schedule whose fees are all
        /// 0.00, for instance, is not blank. The method opens and closes its own connection rather
        /// than using connectionDao.
        /// </summary>
        private bool IsFeeScheduleBlank(int feeScheduleIndex)
        {
            var isBlank = true;

            var manager = new Rallato.Persist.Core.Manager();
            var connn = manager.CreateConnection();
            var query = string.Format("select count(*) from admin.feeschedule where feeschedcategoryid={0} and amt>0.00", feeScheduleIndex);

            if ((int)connn.ExecuteSQLScalarQuery(query) == 0)
            {
                query = string.Format("select count(*) from admin.feeschedulenames where feeschedcategoryid={0}", feeScheduleIndex);
                if ((int)connn.ExecuteSQLScalarQuery(query) > 0)
                    isBlank = false;
            }
            else
                isBlank = false;

            connn.Close();
            connn.Dispose();
            return isBlank;
            
        }

        /// <summary>
        /// Counts the rows in the carrier, patient or provider table that point at this schedule
        /// and returns true for any match.
        /// </summary>
        private bool IsFeeScheduleAttached(int feeScheduleIndex, ScheduleAttachmentType type = ScheduleAttachmentType.Provider)
        {
            int count = 0;

            var manager = new Rallato.Persist.Core.Manager();
            var conn = manager.CreateConnection();
            string query;

            // most of the time, we are being asked regarding providers.  Because of this, we'll default
            // to checking using the formula for providers.
            switch (type)
            {
                case ScheduleAttachmentType.Insurance:
                    query = string.Format("select count(*) from admin.inscarrier where feesched={0}", feeScheduleIndex);
                    count = (int)conn.ExecuteSQLScalarQuery(query);
                    break;

                case ScheduleAttachmentType.Patient:
                    query = string.Format("select count(*) from admin.patient where feesched={0}", feeScheduleIndex);
                    count = (int)conn.ExecuteSQLScalarQuery(query);
                    break;

                case ScheduleAttachmentType.Provider:
                default:
                    // Provider rows are compared with the id minus one, so schedule 3 matches rsc
                    // rows whose feesched is 2. Patients and carriers use the id unchanged.
                    query = string.Format("select count(*) from admin.rsc where feesched={0}", feeScheduleIndex - 1);
                    count = (int)conn.ExecuteSQLScalarQuery(query);
                    break;
            }

            conn.Close();
            conn.Dispose();

            if (count > 0)
                return true;

            return false;
        }

        #endregion

        /// <summary>
        /// Clears all report state, then fills it in a fixed order on one connection. Schedules
        /// come first so FeeData has one dictionary per schedule, procedures next to seed those
        /// dictionaries, and fees last, overwriting only seeded keys. The table is built after the
        /// connection is disposed, from memory alone.
        /// </summary>
        private void SetupDataForReport(List<int> scheduleList)
        {
            FeeSchedules.Clear();
            FeeData.Clear();
            ProcIDtoADA.Clear();
            ProcIDtoAbrvDesc.Clear();
            ProcIDtoFullDesc.Clear();

            selectedFeeSchedules = scheduleList;

            using (var conn = connectionDao.Get())
            {
                LoadFeeSchedules(conn);
                LoadProceduresIntoDictionary(conn);
                UpdateFeesInDictionary(conn);
            }

            PopulateDataTable();
        }

        /// <summary>
        /// Produces one line per procedure with no header line. The first three fields are quoted
        /// as they are. Fee fields that parse as decimals are reformatted with #,#0.00 and quoted,
        /// while office-fee text ending in an asterisk fails the parse and is quoted unchanged, as
        /// in "1,234.50" and "12.00*".
        /// </summary>
        public string FeeScheduleReport(List<int> scheduleList, string delimiter)
        {
            SetupDataForReport(scheduleList);

            var sb = new StringBuilder();
            foreach (DataRow dr in FeeDataTable.Rows)
            {
                var columns = new string[dr.ItemArray.GetLength(0)];
                dr.ItemArray.CopyTo(columns, 0);

                for (int i = 0; i < dr.ItemArray.GetLength(0); ++i)
                {
                    if (i < 3)
                        columns[i] = WrapTextWithChar(columns[i].ToString(), '"');
                    else
                    {
                        var value = columns[i];
                        decimal feeAmount;
                        if (decimal.TryParse((string)value, out feeAmount))
                            columns[i] = WrapTextWithChar(feeAmount.ToString("#,#0.00"), '"');
                        else
                            columns[i] = WrapTextWithChar((string)value, '"');
                    }
                }

                sb.AppendLine(string.Join(delimiter, columns));
            }

            return sb.ToString();
        }

        private string WrapTextWithChar(string textToWrap, char bookend)
        {
            return bookend + textToWrap + bookend;
        }

        #endregion

        #region Office FeeSchedule Management

        /// <summary>
        /// Zero means the option has not been read yet; the getter loads it on first use.
        /// </summary>
        private int _officeDefault = 0;

        public int OfficeDefaultFeeSchedule
        {
            get
            {
                // Reads FeeSchedule/OfficeDefault with 1 as the fallback. If the stored value is
                // 0, the option is read again on every access.
                if (_officeDefault == 0)
                    _officeDefault = OptionsRecord.GetOptionsValue("FeeSchedule", "OfficeDefault", 1);

                return _officeDefault;
            }
        }

        /// <summary>
        /// Compares against the cached value, so if the getter was never used the cache is 0 and
        /// any non-zero id is written. The cache is updated only after SetOptionsValue returns.
        /// </summary>
        public void SetOfficeDefault(int selectedScheduleID)
        {
            if (_officeDefault != selectedScheduleID)
            {
                OptionsRecord.SetOptionsValue("FeeSchedule", "OfficeDefault", selectedScheduleID);
                _officeDefault = selectedScheduleID;
            }
        }

        #endregion
    }
}
