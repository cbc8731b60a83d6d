/*
 * Shows a patient list read from a tab-separated file named on the command line, and lets the user
 * open other modules for the selected patient, hide rows, copy, print, group and build merge
 * letters. Form1_Load only stores the command-line arguments. ListManagerForm_Shown then parses
 * the file into Dlm.PatDataList and Dlm.ColumnHeaderList and fills objectListView1. Each selection
 * change reruns UpdateToolbarMenu, which enables items and swaps toolbar icons from the selected
 * patient's record. Most toolbar buttons, File and Help items and context-menu items reach
 * HandleItemClick through their display text with '&' removed, so that text and the case labels
 * must stay identical. _selectedPatientId is the shared state: it is refreshed before each action
 * and read later by process-exit handlers and by WndProc when registered messages about a patient
 * arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using Rallato.Common;
using Rallato.Common.WinInvoke;
using Rallato.Controls.Welvavel.Printing;
using Rallato.Controls.Welvavel;
using Rallato.Shared.UIPOAssist;
using Rallato.Shared.Forms;
using Rallato.Shared.Nondb;
using Rallato.Shared.Legacy;
using System.Text;
using Rallato.SettingsEngine;
using Rallato.Common.Helpers;
using Rallato.POAssist;
using Rallato.Rx;
using CertValidator;
using Rallato.Shared;


namespace ListManager
{
    public partial class ListManagerForm : Form, ISettingEngineAware
    {

        #region constants
        /// <summary>
        /// Format string for the print footer; {0} receives the column limit chosen in
        /// listViewPrinter1_PrintPage, which is 10 in portrait and 13 in landscape.
        /// </summary>
        private const string FOOTER_TEXT = "*NOTE: 'shrink to fit' was selected, only the first {0} columns are displayed";

        #endregion
        #region dllFunctions

        /// <summary>
        /// Native entry point in rallato32.dll, bound by the runtime on first call; it takes no
        /// arguments and returns nothing.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("rallato32.dll")]
        public extern static void RALLATO_InitializeDB();

        #endregion
        #region properties
        public const string PatientDataXmlfile = @"C:\output.xml";

        #endregion

        #region private members
        /// <summary>
        /// Path of the tab-separated data file, set from command-line argument 1 in Form1_Load and
        /// empty until then. ListManagerForm_Shown reads it, and Create Letters and
        /// RunRallatoWatcher derive the "B" output file name from it.
        /// </summary>
        private string _lettersOutfile = string.Empty;
        /// <summary>
        /// Template passed to QueryLetterMerge.LetterMerge; it keeps this placeholder text when the
        /// program gets fewer than three arguments.
        /// </summary>
        private string _lettersDoctemplate = "NO FILE SPECIFIED";
        /// <summary>
        /// Title from argument 3. It appears in the window caption, the printed page header and the
        /// letter merge call, and keeps this placeholder when that argument is absent.
        /// </summary>
        private string _lettersTitlestring = "NO TITLE SPECIFIED";

        /// <summary>
        /// Column index used by Rebuild and BuildGroups; it starts at 0, and that is the column
        /// both methods use unless it is reassigned.
        /// </summary>
        private int lastSortColumn;
        /// <summary>
        /// Sort order shared by Rebuild's ColumnComparer and by the group and item comparers in
        /// BuildGroups; it starts Ascending.
        /// </summary>
        private SortOrder lastSortOrder = SortOrder.Ascending;



        #endregion
        #region private vars
        /// <summary>
        /// Id of the single selected patient row, or 0 when none can be read. GetSelectedPatientId
        /// rewrites it before each action. The exit handlers and WndProc read whatever value it
        /// holds at the moment they run, not the value it had when an action started.
        /// </summary>
        private int _selectedPatientId;
        /// <summary>
        /// Registered window-message ids, fetched once in the constructor and compared with
        /// incoming messages in ConsumeRegisteredRallatoMessages; because they are readonly, only
        /// the constructor can set them.
        /// </summary>
        private readonly uint _patientPictMessage;
        private readonly uint _patAlertMessage;
        #endregion
        #region public methods

        public ListManagerForm()
        {
            // Creates all designer controls before the message ids are fetched. Nothing else in
            // the constructor depends on this order.
            InitializeComponent();
            _patientPictMessage = RegisteredMessageConstants.GetPatientPictMessage();
            _patAlertMessage = RegisteredMessageConstants.GetPatientAlertMessage();
        }

        #endregion
        #region private methods

        /// <summary>
        /// Sets the text the empty list displays and keeps grouping off. Form1_Load calls this, and
        /// rows are only bound later in ListManagerForm_Shown, so this message is what the list
        /// shows until the file has been read.
        /// </summary>
        private void InitOlv()
        {
            objectListView1.EmptyListMsg = "Loading data...Please wait";
            objectListView1.ShowGroups = false;
        }

        /// <summary>
        /// Order matters here. Parsing the file fills Dlm.PatDataList and returns the header
        /// titles; those titles become Dlm.ColumnHeaderList; columns and group sorts are generated
        /// from that list; and only then are the rows bound. Passing false builds the columns the
        /// way RefreshAll does when the Column Names toggle is unchecked.
        /// </summary>
        private void LoadDataFromOutFile(string outFilePath)
        {
            Dlm.ColumnHeaderList = CreateColumnHeaderList(CreatePatientDataListFromOutFile(outFilePath));
            OlvColumnHeader.GenerateListViewColumns(objectListView1, Dlm.ColumnHeaderList, false);
            OlvColumnHeader.SetGroupCustomSorts(objectListView1, Dlm.ColumnHeaderList);
            PopulateListView(Dlm.PatDataList);
        }

        /// <summary>
        /// Parses with DateTime.Parse under the current culture. Any failure writes a note to the
        /// console and returns DateTime.MinValue, so a field such as "n/a" becomes MinValue instead
        /// of dropping the row.
        /// </summary>
        private static DateTime ParseDateTime(string str)
        {
            DateTime result;
            try
            {
                result = DateTime.Parse(str);
            }
            catch (Exception ex)
            {
                result = DateTime.MinValue;
                Console.Write(@"Unable to parse date string.  Defaulting the date to minimum time [" + ex.Message + @"]");
            }
            return result;
        }
        /// <summary>
        /// Convert.ToInt32 returns 0 for a null string and throws for "3.5", "abc" or an
        /// out-of-range value like "99999999999". Every thrown case is caught and also gives 0, so
        /// callers cannot tell a real 0 from an unreadable field.
        /// </summary>
        private static int ParseInteger(string str)
        {
            int result = 0;
            try
            {
                result = Convert.ToInt32(str);
            }
            catch (Exception ex)
            {
                Console.Write(@"Unable to parse int string.  Defaulting to 0 [" + ex.Message + @"]");
            }
            return result;
        }
        /// <summary>
        /// Same pattern with Convert.ToDecimal under the current culture: "12.50" gives 12.50 where
        /// the period is the decimal separator, and unparseable text gives 0 plus a console note.
        /// </summary>
        private static decimal ParseDecimal(string str)
        {
            decimal result = default(decimal);
            try
            {
                result = Convert.ToDecimal(str);
            }
            catch (Exception ex)
            {
                Console.Write(@"Unable to parse int string.  Defaulting to 0 [" + ex.Message + @"]");
            }
            return result;
        }

        /// <summary>
        /// Returns the header titles, not patient data; each parsed row is appended to
        /// Dlm.PatDataList as a side effect. Line one is split on tabs into titles. Each later line
        /// has its double quotes stripped and is split on tabs. Only a row with exactly as many
        /// fields as there are titles becomes a PatientData.
        /// </summary>
        private List<string> CreatePatientDataListFromOutFile(string outFilePath)
        {
            int lineNum = 0;
            List<string> columnList = null;
            try
            {
                // Encoding.Default decodes the file with the runtime's default encoding, so
                // non-ASCII characters depend on how the writing program encoded the file.
                using (var sr = new StreamReader(outFilePath, Encoding.Default))
                {
                    // An empty file gives null here, so the returned column list is empty and no
                    // rows are added.
                    var titles = sr.ReadLine()?.Split('\t');
                    columnList = new List<string>(titles ?? Array.Empty<string>());
                    while (!sr.EndOfStream)
                    {
                        // Quotes are removed anywhere in the line before splitting:
                        // "\"12\"\t\"X\"" becomes the fields 12 and X. A tab inside a quoted value
                        // still splits the field.
                        var data = sr.ReadLine()?.Replace("\"", string.Empty).Split('\t');
                        lineNum++;
                        // Example with three titles: a line of three fields is parsed, while a
                        // line of two or four fields is skipped and logged with "[T]". Empty
                        // trailing fields still count, so "12\tX\t" has three fields and is
                        // accepted.
                        if (data != null && titles != null && titles.Length == data.Length)
                        {
                            try
                            {
                                var pd = new PatientData();
                                for (var i = 0; i < titles.Length; i++)
                                {
                                    // Empty fields are skipped, leaving the property at whatever
                                    // PatientData initialises it to, rather than passing "" to the
                                    // parse helpers.
                                    if (data[i].Length > 0)
                                    {
                                        // Titles match case-sensitively by exact text. A title not
                                        // listed here is ignored for the row but is still in the
                                        // returned list, and CreateColumnHeaderList filters it
                                        // again. If a title repeats, the later field overwrites
                                        // the earlier value.
                                        switch (titles[i])
                                        {
                                            // PatID stays text here; GetSelectedPatientId converts
                                            // it with Convert.ToInt32 only when a row is selected.
                                            case "PatID":
                                                pd.PatID = data[i];
                                                break;
                                            case "ReferralID":
                                                pd.ReferralID = data[i];
                                                break;
                                            case "ProvID":
                                                pd.ProvID = data[i];
                                                break;
                                            case "PatReferral":
                                                // Date columns all go through ParseDateTime, so an
                                                // unreadable date becomes DateTime.MinValue rather
                                                // than an empty value.
                                                pd.PatReferral = ParseDateTime(data[i]);
                                                break;
                                            case "LName":
                                                pd.LName = data[i];
                                                break;
                                            case "FName":
                                                pd.FName = data[i];
                                                break;
                                            case "MI":
                                                pd.MI = data[i];
                                                break;
                                            case "PrefName":
                                                pd.PrefName = data[i];
                                                break;
                                            case "Chart":
                                                pd.Chart = data[i];
                                                break;
                                            case "Gender":
                                                pd.Gender = data[i];
                                                break;
                                            case "Status":
                                                pd.Status = data[i];
                                                break;
                                            case "FamPos":
                                                pd.FamPos = data[i];
                                                break;
                                            case "BirthDate":
                                                pd.BirthDate = ParseDateTime(data[i]);
                                                break;
                                            case "FirstVisit":
                                                pd.FirstVisit = ParseDateTime(data[i]);
                                                break;
                                            case "WPhone":
                                                pd.WPhone = data[i];
                                                break;
                                            case "WExt":
                                                pd.WExt = data[i];
                                                break;
                                            case "SS":
                                                pd.SS = data[i];
                                                break;
                                            case "HealthHistory":
                                                pd.HealthHistory = data[i];
                                                break;
                                            case "Salutation":
                                                pd.Salutation = data[i];
                                                break;
                                            case "Title":
                                                pd.Title = data[i];
                                                break;
                                            case "OtherID":
                                                pd.OtherID = data[i];
                                                break;
                                            case "Street":
                                                pd.Street = data[i];
                                                break;
                                            case "Street2":
                                                pd.Street2 = data[i];
                                                break;
                                            case "City":
                                                pd.City = data[i];
                                                break;
                                            case "State":
                                                pd.State = data[i];
                                                break;
                                            case "Zip":
                                                pd.Zip = data[i];
                                                break;
                                            case "HPhone":
                                                pd.HPhone = data[i];
                                                break;
                                            case "Guar_LName":
                                                pd.Guar_LName = data[i];
                                                break;
                                            case "Guar_FName":
                                                pd.Guar_FName = data[i];
                                                break;
                                            case "Aging_0":
                                                // Money columns use ParseDecimal, so an unreadable
                                                // amount shows as 0 in the list and in exported
                                                // letters.
                                                pd.Aging_0 = ParseDecimal(data[i]);
                                                break;
                                            case "Aging_30":
                                                pd.Aging_30 = ParseDecimal(data[i]);
                                                break;
                                            case "Aging_60":
                                                pd.Aging_60 = ParseDecimal(data[i]);
                                                break;
                                            case "Aging_90":
                                                pd.Aging_90 = ParseDecimal(data[i]);
                                                break;
                                            case "Billing_Type":
                                                // Integer columns use ParseInteger, which turns
                                                // fractions like "2.0" into 0 because
                                                // Convert.ToInt32 on a string rejects a decimal
                                                // point.
                                                pd.Billing_Type = ParseInteger(data[i]);
                                                break;
                                            case "Balance":
                                                pd.Balance = ParseDecimal(data[i]);
                                                break;
                                            case "LastPayDate":
                                                pd.LastPayDate = ParseDateTime(data[i]);
                                                break;
                                            case "LastPayAmt":
                                                pd.LastPayAmt = ParseDecimal(data[i]);
                                                break;
                                            case "PP_Total":
                                                pd.PP_Total = ParseDecimal(data[i]);
                                                break;
                                            case "PP_Balance":
                                                pd.PP_Balance = ParseDecimal(data[i]);
                                                break;
                                            case "PP_Payment":
                                                pd.PP_Payment = ParseDecimal(data[i]);
                                                break;
                                            case "PP_Payment_Date":
                                                pd.PP_Payment_Date = ParseDateTime(data[i]);
                                                break;
                                            case "Prov_Name":
                                                pd.Prov_Name = data[i];
                                                break;
                                            case "Prov_Title":
                                                pd.Prov_Title = data[i];
                                                break;
                                            case "Emp_Name":
                                                pd.Emp_Name = data[i];
                                                break;
                                            case "Emp_Add1":
                                                pd.Emp_Add1 = data[i];
                                                break;
                                            case "Emp_Street2":
                                                pd.Emp_Street2 = data[i];
                                                break;
                                            case "Emp_Add2":
                                                pd.Emp_Add2 = data[i];
                                                break;
                                            case "Emp_Phone":
                                                pd.Emp_Phone = data[i];
                                                break;
                                            case "PIns_Name":
                                                pd.PIns_Name = data[i];
                                                break;
                                            case "PIns_RemBenf":
                                                pd.PIns_RemBenf = ParseDecimal(data[i]);
                                                break;
                                            case "SIns_Name":
                                                pd.SIns_Name = data[i];
                                                break;
                                            case "SIns_RemBenf":
                                                pd.SIns_RemBenf = ParseDecimal(data[i]);
                                                break;
                                            case "RefTo_Name":
                                                pd.RefTo_Name = data[i];
                                                break;
                                            case "RefTo_Add1":
                                                pd.RefTo_Add1 = data[i];
                                                break;
                                            case "RefTo_Street2":
                                                pd.RefTo_Street2 = data[i];
                                                break;
                                            case "RefTo_Add2":
                                                pd.RefTo_Add2 = data[i];
                                                break;
                                            case "RefTo_Phone":
                                                pd.RefTo_Phone = data[i];
                                                break;
                                            case "RefTo_Date":
                                                pd.RefTo_Date = ParseDateTime(data[i]);
                                                break;
                                            case "RefTo_FName":
                                                pd.RefTo_FName = data[i];
                                                break;
                                            case "RefTo_MI":
                                                pd.RefTo_MI = data[i];
                                                break;
                                            case "RefTo_Salutation":
                                                pd.RefTo_Salutation = data[i];
                                                break;
                                            case "RefBy_Name":
                                                pd.RefBy_Name = data[i];
                                                break;
                                            case "RefBy_Add1":
                                                pd.RefBy_Add1 = data[i];
                                                break;
                                            case "RefBy_Street2":
                                                pd.RefBy_Street2 = data[i];
                                                break;
                                            case "RefBy_Add2":
                                                pd.RefBy_Add2 = data[i];
                                                break;
                                            case "RefBy_Phone":
                                                pd.RefBy_Phone = data[i];
                                                break;
                                            case "RefBy_FName":
                                                pd.RefBy_FName = data[i];
                                                break;
                                            case "RefBy_MI":
                                                pd.RefBy_MI = data[i];
                                                break;
                                            case "RefBy_Salutation":
                                                pd.RefBy_Salutation = data[i];
                                                break;
                                            case "LastVisit":
                                                pd.LastVisit = ParseDateTime(data[i]);
                                                break;
                                            case "LastRef":
                                                pd.LastRef = ParseDateTime(data[i]);
                                                break;
                                            case "RefBy_Title":
                                                pd.RefBy_Title = data[i];
                                                break;
                                            case "RefTo_Title":
                                                pd.RefTo_Title = data[i];
                                                break;
                                            case "RefBy_EMail":
                                                pd.RefBy_EMail = data[i];
                                                break;
                                            case "RefTo_EMail":
                                                pd.RefTo_EMail = data[i];
                                                break;
                                            case "Appt_Date":
                                                pd.Appt_Date = ParseDateTime(data[i]);
                                                break;
                                            case "Appt_Time":
                                                // DateTime.Parse on a time-only string such as
                                                // "10:30" fills in the current date, so Appt_Time
                                                // carries the date of the run as well as the time.
                                                pd.Appt_Time = ParseDateTime(data[i]);
                                                break;
                                            case "Appt_Reason":
                                                pd.Appt_Reason = data[i];
                                                break;
                                            case "Appt_Name":
                                                pd.Appt_Name = data[i];
                                                break;
                                            case "Appt_Provider":
                                                pd.Appt_Provider = data[i];
                                                break;
                                            case "Appt_Phone":
                                                pd.Appt_Phone = data[i];
                                                break;
                                            case "Appt_Add1":
                                                pd.Appt_Add1 = data[i];
                                                break;
                                            case "Appt_Street2":
                                                pd.Appt_Street2 = data[i];
                                                break;
                                            case "Appt_Add2":
                                                pd.Appt_Add2 = data[i];
                                                break;
                                            case "CC_DueDate":
                                                pd.CC_DueDate = ParseDateTime(data[i]);
                                                break;
                                            case "CC_TypeName":
                                                pd.CC_TypeName = data[i];
                                                break;
                                            case "CC_TypeDesc":
                                                pd.CC_TypeDesc = data[i];
                                                break;
                                            case "CC_PriorWorkDate":
                                                pd.CC_PriorWorkDate = ParseDateTime(data[i]);
                                                break;
                                            case "CC_StatusType":
                                                pd.CC_StatusType = data[i];
                                                break;
                                            case "CC_StatusDesc":
                                                pd.CC_StatusDesc = data[i];
                                                break;
                                            case "CC_ApptDate":
                                                pd.CC_ApptDate = ParseDateTime(data[i]);
                                                break;
                                            case "CC_ApptTime":
                                                pd.CC_ApptTime = ParseDateTime(data[i]);
                                                break;
                                            case "CC_ApptReason":
                                                pd.CC_ApptReason = data[i];
                                                break;
                                            case "CC_ApptProv":
                                                pd.CC_ApptProv = data[i];
                                                break;
                                            case "EMailAddress":
                                                pd.EMailAddress = data[i];
                                                break;
                                            case "DriversLicense":
                                                pd.DriversLicense = data[i];
                                                break;
                                            case "Fax":
                                                pd.Fax = data[i];
                                                break;
                                            case "Pager":
                                                pd.Pager = data[i];
                                                break;
                                            case "OtherPhone":
                                                pd.OtherPhone = data[i];
                                                break;
                                            case "Fee_Sched":
                                                pd.Fee_Sched = data[i];
                                                break;
                                            case "LastMissedApptDate":
                                                pd.LastMissedApptDate = ParseDateTime(data[i]);
                                                break;
                                            case "CC_Note":
                                                pd.CC_Note = data[i];
                                                break;
                                            case "PIns_GroupName":
                                                pd.PIns_GroupName = data[i];
                                                break;
                                            case "PIns_Address":
                                                pd.PIns_Address = data[i];
                                                break;
                                            case "PIns_Address2":
                                                pd.PIns_Address2 = data[i];
                                                break;
                                            case "PIns_CitySTZip":
                                                pd.PIns_CitySTZip = data[i];
                                                break;
                                            case "PIns_Phone":
                                                pd.PIns_Phone = data[i];
                                                break;
                                            case "PIns_PhoneExt":
                                                pd.PIns_PhoneExt = data[i];
                                                break;
                                            case "PIns_Contact":
                                                pd.PIns_Contact = data[i];
                                                break;
                                            case "SIns_GroupName":
                                                pd.SIns_GroupName = data[i];
                                                break;
                                            case "SIns_Address":
                                                pd.SIns_Address = data[i];
                                                break;
                                            case "SIns_Address2":
                                                pd.SIns_Address2 = data[i];
                                                break;
                                            case "SIns_CitySTZip":
                                                pd.SIns_CitySTZip = data[i];
                                                break;
                                            case "SIns_Phone":
                                                pd.SIns_Phone = data[i];
                                                break;
                                            case "SIns_PhoneExt":
                                                pd.SIns_PhoneExt = data[i];
                                                break;
                                            case "SIns_Contact":
                                                pd.SIns_Contact = data[i];
                                                break;
                                            case "PMTP_Date":
                                                pd.PMTP_Date = ParseDateTime(data[i]);
                                                break;
                                            case "PMTP_FinCharge":
                                                pd.PMTP_FinCharge = ParseDecimal(data[i]);
                                                break;
                                            case "PMTP_LateCharge":
                                                pd.PMTP_LateCharge = ParseDecimal(data[i]);
                                                break;
                                            case "PMTP_Interval":
                                                pd.PMTP_Interval = data[i];
                                                break;
                                            case "PMTP_Balance":
                                                pd.PMTP_Balance = ParseDecimal(data[i]);
                                                break;
                                            case "PMTP_PaymentAmount":
                                                pd.PMTP_PaymentAmount = ParseDecimal(data[i]);
                                                break;
                                            case "PMTP_BalanceRemaining":
                                                pd.PMTP_BalanceRemaining = ParseDecimal(data[i]);
                                                break;
                                            case "PMTP_NextPmtDue":
                                                pd.PMTP_NextPmtDue = ParseDateTime(data[i]);
                                                break;
                                            case "PMTP_AmountPastDue":
                                                pd.PMTP_AmountPastDue = ParseDecimal(data[i]);
                                                break;
                                            case "PMTP_RemPayments":
                                                pd.PMTP_RemPayments = ParseInteger(data[i]);
                                                break;
                                            case "PMTP_AmountDue":
                                                pd.PMTP_AmountDue = ParseDecimal(data[i]);
                                                break;
                                            case "PMTP_MissedPayments":
                                                pd.PMTP_MissedPayments = ParseInteger(data[i]);
                                                break;
                                            case "LastStmtDate":
                                                pd.LastStmtDate = ParseDateTime(data[i]);
                                                break;
                                            case "Practice_Name":
                                                pd.Practice_Name = data[i];
                                                break;
                                            case "Practice_Address":
                                                pd.Practice_Address = data[i];
                                                break;
                                            case "Practice_Address2":
                                                pd.Practice_Address2 = data[i];
                                                break;
                                            case "Practice_CitySTZip":
                                                pd.Practice_CitySTZip = data[i];
                                                break;
                                            case "Practice_Phone":
                                                pd.Practice_Phone = data[i];
                                                break;
                                            case "Practice_PhoneExt":
                                                pd.Practice_PhoneExt = data[i];
                                                break;
                                            case "Prov2_Name":
                                                pd.Prov2_Name = data[i];
                                                break;
                                            case "Prov2_Title":
                                                pd.Prov2_Title = data[i];
                                                break;
                                            case "Med_PIns_Name":
                                                pd.Med_PIns_Name = data[i];
                                                break;
                                            case "Med_PIns_GroupName":
                                                pd.Med_PIns_GroupName = data[i];
                                                break;
                                            case "Med_PIns_Address":
                                                pd.Med_PIns_Address = data[i];
                                                break;
                                            case "Med_PIns_Address2":
                                                pd.Med_PIns_Address2 = data[i];
                                                break;
                                            case "Med_PIns_CitySTZip":
                                                pd.Med_PIns_CitySTZip = data[i];
                                                break;
                                            case "Med_PIns_Phone":
                                                pd.Med_PIns_Phone = data[i];
                                                break;
                                            case "Med_PIns_PhoneExt":
                                                pd.Med_PIns_PhoneExt = data[i];
                                                break;
                                            case "Med_PIns_Contact":
                                                pd.Med_PIns_Contact = data[i];
                                                break;
                                            case "Med_SIns_Name":
                                                pd.Med_SIns_Name = data[i];
                                                break;
                                            case "Med_SIns_GroupName":
                                                pd.Med_SIns_GroupName = data[i];
                                                break;
                                            case "Med_SIns_Address":
                                                pd.Med_SIns_Address = data[i];
                                                break;
                                            case "Med_SIns_Address2":
                                                pd.Med_SIns_Address2 = data[i];
                                                break;
                                            case "Med_SIns_CitySTZip":
                                                pd.Med_SIns_CitySTZip = data[i];
                                                break;
                                            case "Med_SIns_Phone":
                                                pd.Med_SIns_Phone = data[i];
                                                break;
                                            case "Med_SIns_PhoneExt":
                                                pd.Med_SIns_PhoneExt = data[i];
                                                break;
                                            case "Med_SIns_Contact":
                                                pd.Med_SIns_Contact = data[i];
                                                break;
                                        }
                                    }
                                }
                                // Reached once every field of the row has been applied. If
                                // building the row throws, the row is dropped with a "[W]" console
                                // line and reading continues with the next line.
                                Dlm.PatDataList.Add(pd);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(@"[W]:Unable to read data row  : " + ex.Message);
                            }
                        }
                        else
                        {
                            Console.WriteLine(@"[T]:Unable to read data row");
                        }
                    }
                    sr.Close();
                }
            }
            catch (Exception ex)
            {
                // Any error opening or reading the file, such as a missing path, shows the message
                // and ends the whole process with exit code 0, so no later step of loading runs.
                MessageBox.Show(ex.Message, @"Pelnero List Manager", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Environment.Exit(0);
            }
            // Holds the title list, or an empty list when the file had no header line.
            return columnList;
        }

        /// <summary>
        /// Keeps titles in file order and drops any that are not keys of
        /// OlvColumnHeader.ColumnLookUp; each kept header takes its display title from the lookup.
        /// Example: titles PatID, Foo and LName give two headers when only PatID and LName are
        /// keys. A repeated title produces a repeated header.
        /// </summary>
        private static List<OlvColumnHeader> CreateColumnHeaderList(List<string> columnList)
        {
            var olvHeaderList = new List<OlvColumnHeader>();
            foreach (var col in columnList)
            {
                if (OlvColumnHeader.ColumnLookUp.ContainsKey(col))
                {
                    olvHeaderList.Add(new OlvColumnHeader(col, OlvColumnHeader.ColumnLookUp[col].Title));
                }

            }
            return olvHeaderList;
        }

        /// <summary>
        /// Binds the list to the control, then sizes the last column. It assumes at least one
        /// column exists, since an empty Columns collection would make the index -1.
        /// </summary>
        private void PopulateListView(List<PatientData> patDataList)
        {
            objectListView1.SetObjects(patDataList);

            // Now the columns are sized
            ColumnHeader lastColumn = objectListView1.Columns[objectListView1.Columns.Count - 1];
            // For the last column of a details view, HeaderSize sizing stretches the column to
            // fill the control's remaining width instead of only fitting the caption.
            lastColumn.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
            int lastColumnWidth = lastColumn.Width;
            // Reading the width back and assigning it stores the resulting pixel value as the
            // column's explicit width.
            lastColumn.Width = lastColumnWidth;
        }

        /// <summary>
        /// Argument 0 is the program path, 1 the data file, 2 the letter template and 3 the title.
        /// Example: the program path plus "C:\lists\r.txt", "t.doc" and "Recall" set the caption
        /// suffix to "Recall". With only the data file given, the template and title keep their
        /// placeholders.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            var commandLineArgs = Environment.GetCommandLineArgs();
            // Started with no data file, the form shows the message and closes without reading
            // anything.
            if (commandLineArgs.Count() < 2)
            {
                MessageBox.Show("Letters and Custom Lists cannot run outside of Pelnero.", @"Pelnero List Manager", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Close();
                return;
            }

            // Always true once the guard above has passed.
            if (commandLineArgs.Count() > 1)
            {
                _lettersOutfile = commandLineArgs[1];
            }
            if (commandLineArgs.Count() > 2)
            {
                _lettersDoctemplate = commandLineArgs[2];
            }
            if (commandLineArgs.Count() > 3)
            {
                _lettersTitlestring = commandLineArgs[3];
            }

            // The caption shows the title argument, or its placeholder when the argument is
            // missing.
            Text = @"Pelnero List Manager - " + _lettersTitlestring;

            InitOlv();
        }

        /// <summary>
        /// Rebuilds columns and rows from the in-memory Dlm lists without rereading the file. The
        /// Column Names toggle decides how the columns are generated, and BeginUpdate/EndUpdate
        /// hold back repainting until the whole rebuild is done.
        /// </summary>
        private void RefreshAll()
        {
            objectListView1.BeginUpdate();
            OlvColumnHeader.GenerateListViewColumns(objectListView1, Dlm.ColumnHeaderList, columnNameTBar.Checked);
            OlvColumnHeader.SetGroupCustomSorts(objectListView1, Dlm.ColumnHeaderList);
            PopulateListView(Dlm.PatDataList);
            objectListView1.EndUpdate();
        }

        /// <summary>
        /// Runs on each page the printer produces and reconfigures the header, footer and formats
        /// from that page's settings. A page-setup change of orientation is therefore picked up on
        /// the next print.
        /// </summary>
        private void listViewPrinter1_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Repeats the list's column header on every page, overriding the false set in the
            // designer.
            listViewPrinter1.IsListHeaderOnEachPage = true;
            // "\\t" in a regular C# string is a backslash followed by t, so the printer receives
            // those literal characters. The {0} is passed through unformatted.
            listViewPrinter1.Header = _lettersTitlestring + "\\t\\tPage #{0}";
            listViewPrinter1.GroupHeaderFormat = BlockFormat.GroupHeader();
            listViewPrinter1.FooterFormat = BlockFormat.Footer();

            if (listViewPrinter1.IsShrinkToFit)
            {
                var maxColInPortraitMode = 10;

                var maxColInLandscapeMode = 13;

                // Example: a landscape page gives 13, so the footer reads "...only the first 13
                // columns are displayed"; a portrait page gives 10.
                var maxColToDisplay = e.PageSettings.Landscape ? maxColInLandscapeMode : maxColInPortraitMode;

                listViewPrinter1.Footer = string.Format(FOOTER_TEXT, maxColToDisplay);
            }
            else
            {
                // Without shrink-to-fit there is no footer text at all.
                listViewPrinter1.Footer = string.Empty;
            }
            // Sets a 0.5-wide black bottom border under the page header on every page event, after
            // the header format has been used as configured above.
            listViewPrinter1.HeaderFormat.SetBorderPen(Sides.Bottom, new Pen(Color.Black, 0.5f));
        }

        /// <summary>
        /// In grouped view this rebuilds the groups on lastSortColumn. In ungrouped view it
        /// installs a ColumnComparer as ListViewItemSorter, and assigning that property makes the
        /// ListView sort its items right away.
        /// </summary>
        private void Rebuild()
        {
            if (objectListView1.ShowGroups)
            {
                BuildGroups(lastSortColumn);
            }
            else
            {
                objectListView1.ListViewItemSorter = new ColumnComparer(lastSortColumn, lastSortOrder);
            }
        }

        /// <summary>
        /// Buckets items by the text of the given subitem, turning each distinct value into a
        /// group. For column 0 only the first character counts: "Apple", "Avon" and "Birch" give a
        /// group "A" with two items and a group "B" with one. Empty cells form a group whose header
        /// is empty.
        /// </summary>
        private void BuildGroups(int column)
        {
            // Clearing first means each call starts from no groups, so repeated toggling does not
            // accumulate them.
            objectListView1.Groups.Clear();

            int itemCount = objectListView1.Items.Count;

            // Start by collecting the groupKeys that our items will be collected into.
            var groupMap = new Dictionary<String, List<ListViewItem>>();
            foreach (ListViewItem item in objectListView1.Items)
            {
                // Requires every item to have a subitem at this index; a row with fewer subitems
                // throws here.
                string groupKey = item.SubItems[column].Text;
                if ((column == 0) && (groupKey.Length > 0))
                    groupKey = groupKey.Substring(0, 1);
                if (!groupMap.ContainsKey(groupKey))
                    groupMap[groupKey] = new List<ListViewItem>();
                // Items keep their original list order inside each bucket until the per-group sort
                // below.
                groupMap[groupKey].Add(item);
            }

            // Now build the groups from our group map
            var lvGroups = new List<ListViewGroup>();
            foreach (string key in groupMap.Keys)
            {
                // The ListViewGroup constructor sets Header to the key, which is why group.Header
                // can look the bucket up again below.
                lvGroups.Add(new ListViewGroup(key));
            }

            // Sort the groups properly, insensitive to column sorting
            lvGroups.Sort(new ListViewGroupComparer(lastSortOrder));

            // Now put each group into the ListView
            var comparer = new ColumnComparer(column, lastSortOrder);
            // Groups are ordered by ListViewGroupComparer on their headers, independent of the
            // column comparer that then orders the items inside each group.
            foreach (ListViewGroup group in lvGroups)
            {
                objectListView1.Groups.Add(group);
                groupMap[group.Header].Sort(comparer);
                group.Items.AddRange(groupMap[group.Header].ToArray());
            }
        }

        /// <summary>
        /// Chooses the colour or black-and-white guarantor-note icon from the flag. The other
        /// Change...ToolbarColor methods follow the same two-icon pattern, except the picture one.
        /// </summary>
        private void ChangeGuarNoteToolbarColor(bool bHasGuarNote)
        {
            if (bHasGuarNote)
            {
                guarantorNotesTBar.Image = Properties.Resources.Guarantor_Notes_col_22;
            }
            else
            {
                guarantorNotesTBar.Image = Properties.Resources.Guarantor_Notes_bw_22;
            }
        }

        private void ChangePrescriptionToolbarColor(bool bHasRx)
        {
            if (bHasRx)
            {
                prescriptionsTBar.Image = Properties.Resources.RX_has_perscriptions_22;
            }
            else
            {
                prescriptionsTBar.Image = Properties.Resources.RX_no_perscriptions_22;
            }

        }

        /// <summary>
        /// Shows the patient's own 22x22 picture when one exists and falls back to the stock icon
        /// when the picture is null.
        /// </summary>
        private void ChangePatPictToolbarColor(Image patImage)
        {
            if (patImage != null)
            {
                patientPictureTBar.Image = patImage;
            }
            else
            {
                patientPictureTBar.Image = Properties.Resources.patImage_22x22;
            }
        }

        private void ChangePatAlertToolbarColor(bool bHasPatAlert)
        {
            if (bHasPatAlert)
            {
                patientAlertsTBar.Image = Properties.Resources.palerty;
            }
            else
            {
                patientAlertsTBar.Image = Properties.Resources.palertn;
            }
        }

        private void ChangeQuestionaireToolbarColor(bool bHasQuestionaire)
        {
            if (bHasQuestionaire)
            {
                questionnairesTBar.Image = Properties.Resources.patq_clr;
            }
            else
            {
                questionnairesTBar.Image = Properties.Resources.patq;
            }
        }

        private void ChangeDocumentToolbarColor(bool bHasDoc)
        {
            if (bHasDoc)
            {
                documentCenterTBar.Image = Properties.Resources.doccntrPatSelDocs;
            }
            else
            {
                documentCenterTBar.Image = Properties.Resources.doccntr;
            }
        }

        private void ChangeTxPlannerToolbarColor(bool bHasTxPlan)
        {
            if (bHasTxPlan)
            {
                treatmentPlannerTBar.Image = Properties.Resources.PRESCLR_G2;
            }
            else
            {
                treatmentPlannerTBar.Image = Properties.Resources.tx_planner_none;
            }
        }

        /// <summary>
        /// Recomputes item states from the current selection. Send Message and Questionnaires are
        /// first enabled everywhere. Questionnaires is never disabled here, while Send Message is
        /// then overridden by bShow on the toolbar and the File menu and by the patient check in
        /// the context menu. With a patient, each status icon is redrawn from a new Patient record;
        /// without one, only the treatment-planner icon is reset and the others keep their last
        /// image.
        /// </summary>
        private void UpdateToolbarMenu()
        {
            sendMessageTBar.Enabled = true;
            sendMessageMenuItem.Enabled = true;
            sendMessageToolStripMenuItem.Enabled = true;
            questionnairesTBar.Enabled = true;
            questionnairesMenuItem.Enabled = true;
            questionnairesToolStripMenuItem.Enabled = true;

            // Refreshes _selectedPatientId from the list before anything reads it.
            GetSelectedPatientId();

            bool bShow;
            // Example: a selected row with PatID "57" gives bShow true, enabling 11 toolbar
            // buttons, 11 File items and 10 context items below. A selection for which
            // GetSelectedPatientId yields 0 disables all of them.
            if (_selectedPatientId != 0)
            {
                bShow = true;
                var patient = new Patient(_selectedPatientId);
                ChangeGuarNoteToolbarColor(patient.HasGuarantorNote);
                ChangePrescriptionToolbarColor(patient.HasRx);
                // Requests a 22x22 image to match the toolbar's other icons; a null result
                // restores the stock icon.
                var patImage = patient.GetPatientPicture(22, 22, false);
                ChangePatPictToolbarColor(patImage);
                ChangePatAlertToolbarColor(patient.HasPatientAlert);
                ChangeQuestionaireToolbarColor(patient.HasQuestionnaire);
                ChangeDocumentToolbarColor(patient.HasDocumentCenterAttachments);
                ChangeTxPlannerToolbarColor(patient.HasTreatmentPlan);
                sendMessageToolStripMenuItem.Enabled = true;
            }
            else
            {
                bShow = false;
                treatmentPlannerTBar.Image = Properties.Resources.tx_planner_none;
                sendMessageToolStripMenuItem.Enabled = false;
            }

            // The File menu's Hide Patient depends only on having any selection, so it stays
            // usable with several rows selected even when bShow is false. The context menu's Hide
            // Patient item is not changed here.
            if (objectListView1.SelectedObjects.Count > 0)
            {
                hidePatientMenuItem.Enabled = true;
            }
            else
            {
                hidePatientMenuItem.Enabled = false;
            }

            // Items not listed here, such as Chart, Family File and Ledger, are never disabled, so
            // they can run with no patient selected. In that case SwitchToModule passes "/ID0".
            quickLettersTBar.Enabled = bShow;
            quickLabelsTBar.Enabled = bShow;
            continuingCareTBar.Enabled = bShow;
            sendMessageTBar.Enabled = bShow;
            prescriptionsTBar.Enabled = bShow;
            patientPictureTBar.Enabled = bShow;
            patientAlertsTBar.Enabled = bShow;
            moreInformationTBar.Enabled = bShow;
            guarantorNotesTBar.Enabled = bShow;
            otherAppointmentsTBar.Enabled = bShow;
            treatmentPlannerTBar.Enabled = bShow;

            quickLettersMenuItem.Enabled = bShow;
            quickLabelsMenuItem.Enabled = bShow;
            continuingCareMenuItem.Enabled = bShow;
            sendMessageMenuItem.Enabled = bShow;
            prescriptionsMenuItem.Enabled = bShow;
            patientPictureMenuItem.Enabled = bShow;
            patientAlertsMenuItem.Enabled = bShow;
            moreInformationMenuItem.Enabled = bShow;
            guarantorNoteMenuItem.Enabled = bShow;
            otherAppointmentsMenuItem.Enabled = bShow;
            treatmentPlannerMenuItem.Enabled = bShow;

            quickLettersToolStripMenuItem.Enabled = bShow;
            quickLabelsToolStripMenuItem.Enabled = bShow;
            continuingCareToolStripMenuItem.Enabled = bShow;
            prescriptionsToolStripMenuItem.Enabled = bShow;
            patientPictureToolStripMenuItem.Enabled = bShow;
            patientAlertsToolStripMenuItem.Enabled = bShow;
            moreInformationToolStripMenuItem.Enabled = bShow;
            guarantorNoteToolStripMenuItem.Enabled = bShow;
            otherAppointmentsToolStripMenuItem.Enabled = bShow;
            treatmentPlannerToolStripMenuItem.Enabled = bShow;


        }

        /// <summary>
        /// A right-click opens the context menu at the pointer's screen position only when the
        /// click lands inside the focused item's bounds, so right-clicking empty space below the
        /// rows opens nothing.
        /// </summary>
        private void objectListView1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (objectListView1.FocusedItem != null && objectListView1.FocusedItem.Bounds.Contains(e.Location))
                {
                    contextMenuStrip1.Show(Cursor.Position);
                }
            }
        }

        /// <summary>
        /// Context items have no Click handlers of their own in the designer. This forwards the
        /// clicked item as the sender, and HandleMenuItem_Click reads its Text like any other item.
        /// </summary>
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            HandleMenuItem_Click(e.ClickedItem, e);
        }

        /// <summary>
        /// Casts SelectedObject and converts its PatID. With nothing usable selected, the null cast
        /// makes .PatID throw; text such as "" or "abc" throws in Convert.ToInt32. Every such case
        /// is caught and stored as 0. Example: PatID "1234" stores 1234, and a null PatID string
        /// gives 0 without throwing.
        /// </summary>
        private void GetSelectedPatientId()
        {
            try
            {
                _selectedPatientId = Convert.ToInt32(((PatientData)objectListView1.SelectedObject).PatID);
            }
            catch
            {
                _selectedPatientId = 0;
            }
        }
        /// <summary>
        /// Uses the stored id as it stands; HandleItemClick refreshes it just before calling this.
        /// </summary>
        private void DoSwitchToMoreInformation()
        {
            MoreInformationForm.Launch(_selectedPatientId, true, true);
        }

        /// <summary>
        /// Builds "/ID" plus the stored id, so 57 gives "/ID57" and no selection gives "/ID0", and
        /// hands the program name and that argument to the launcher.
        /// </summary>
        private void SwitchToModule(string moduleName)
        {

            var args = "/ID" + _selectedPatientId.ToString();
            RallatoLauncherFuncs.LaunchPelneroApp(moduleName, args);
        }

        /// <summary>
        /// Only ToolStripMenuItem and ToolStripButton senders supply text. Any other sender leaves
        /// an empty string, which matches no case in HandleItemClick, so nothing happens.
        /// </summary>
        private void HandleMenuItem_Click(object sender, EventArgs e)
        {
            // Just get the menu item's text
            string prefixedItemText = "";
            if (sender is ToolStripMenuItem)
            {
                prefixedItemText = (sender as ToolStripMenuItem).Text;
            }
            else if (sender is ToolStripButton)
            {
                prefixedItemText = (sender as ToolStripButton).Text;
            }

            HandleItemClick(prefixedItemText);
        }

        /// <summary>
        /// Dispatches on the item's visible text with every '&amp;' removed, so "Quic&amp;k
        /// Letters" from the File menu and "Quick Letters" from the toolbar reach the same case.
        /// Changing an item's Text without its case label leaves the item doing nothing. The
        /// selected id is refreshed first and, when non-zero, loaded into thisPatient, whose
        /// IsValid and GuarantorId several cases read.
        /// </summary>
        private void HandleItemClick(string itemName)
        {
            string strCmdArgs;
            // Every ampersand is removed, including one meant literally in an item's text.
            string itemText = itemName.Replace("&", string.Empty);

            // With no patient selected, thisPatient stays unselected, and Send Message, Continuing
            // Care and Guarantor Notes still receive it or its GuarantorId.
            var thisPatient = new Patient();
            GetSelectedPatientId();
            if (_selectedPatientId != 0)
            {
                thisPatient.Select(_selectedPatientId);
            }

            var dtBefore = DateTime.Now;
            switch (itemText)
            {
                case "Refresh":
                    // The wait cursor is restored only when RefreshAll and UpdateToolbarMenu
                    // return normally.
                    Cursor.Current = Cursors.WaitCursor;
                    RefreshAll();
                    _selectedPatientId = 0;
                    // Recomputes the enabled items and icons from whatever selection remains after
                    // the rebuild.
                    UpdateToolbarMenu();
                    Cursor.Current = Cursors.Default;
                    break;
                case "Chart":
                    SwitchToModule("Chart.exe");
                    break;
                case "Family File":
                    SwitchToModule("FamFile.exe");
                    break;
                case "Ledger":
                    SwitchToModule("Ledger.exe");
                    break;
                case "Appointments":
                    SwitchToModule("apptbook.exe");
                    break;
                case "Office Manager":
                    // Office Manager is launched with an empty argument string, whatever patient
                    // is selected.
                    RallatoLauncherFuncs.LaunchPelneroApp("office.exe", string.Empty);
                    break;
                case "eDex":
                    // eDex gets the id through the module-based launcher instead of an "/ID"
                    // argument string.
                    RallatoLauncherFuncs.LaunchPelneroAppWithPatient(EPelneroModule.EDex, _selectedPatientId);
                    break;
                case "BridaTo":
                    SwitchToModule("BridaTo.exe");
                    break;
                case "pelneRolink":
                    // This launcher call takes no patient at all.
                    RallatoLauncherFuncs.LaunchPelneroLink();
                    break;
                case "Quick Letters":
                    SwitchToModule("query.exe");
                    break;
                case "Quick Labels":
                    // Passes the form's window handle along with the selected id.
                    LegacyFuncs.PrintQuickLabel(Handle, _selectedPatientId, EPelneroModule.AppointmentBook);
                    break;
                case "Send Message":
                    PatientSendEMail.SendPatientEMail(thisPatient, EPelneroModule.AppointmentBook, false, 0);
                    break;
                case "Continuing Care":
                    // Works on the selected patient's guarantor rather than the patient id itself.
                    LegacyFuncs.CreateRecallDisplay(Handle, thisPatient.GuarantorId);
                    break;
                case "Questionnaires":
                    strCmdArgs = string.Format("/ID{0}", _selectedPatientId);
                    // The exit name must match a case label in LaunchPelneroFlagExit exactly,
                    // spelling included. Otherwise the program starts without an Exited handler
                    // and the questionnaire icon is not refreshed when it closes.
                    LaunchPelneroFlagExit("Questionaire_Exited", "Questionnaire.exe", strCmdArgs);
                    break;
                case "Prescriptions":
                    // Runs only for a valid patient. The icon is re-evaluated from
                    // DoesPatientHaveRx as soon as LaunchRxPatView returns.
                    if (thisPatient.IsValid)
                    {
                        RxPatView.LaunchRxPatView(_selectedPatientId);
                        ChangePrescriptionToolbarColor(LegacyFuncs.DoesPatientHaveRx(_selectedPatientId));
                    }
                    break;
                case "Office Journal":
                    // Example: patient 57 yields "/K=DTXOJ/V=57", with no space between the
                    // switches. Without a valid patient only the first switch is sent.
                    strCmdArgs = "/K=DTXOJ";
                    if (thisPatient.IsValid)
                    {
                        strCmdArgs = strCmdArgs + "/V=" + _selectedPatientId.ToString();
                    }
                    RallatoLauncherFuncs.LaunchPelneroApp("Journal.exe", strCmdArgs);
                    break;
                case "Document Center":
                    if (thisPatient.IsValid)
                    {
                        strCmdArgs = "/ID" + _selectedPatientId.ToString();
                        // With a valid patient, Document Center is started here to watch for its
                        // exit; the shared launch serves only when there is none.
                        LaunchPelneroFlagExit("DocCenter_Exited", "Document.Center.exe", strCmdArgs);
                    }
                    else
                    {
                        // With no patient, Document Center starts with no arguments and no exit
                        // handler, so the document icon is not refreshed when it closes.
                        strCmdArgs = string.Empty;
                        RallatoLauncherFuncs.LaunchPelneroApp("Document.Center.exe", strCmdArgs);
                    }
                    break;
                case "Patient Picture":
                    // No exit handler is set here. The picture icon changes only through the
                    // registered picture message handled in ConsumeRegisteredRallatoMessages, or
                    // on the next selection change.
                    strCmdArgs = "/ID" + _selectedPatientId.ToString();
                    RallatoLauncherFuncs.LaunchPelneroApp("PatPict.exe", strCmdArgs);
                    break;
                case "Patient Alerts":
                    // Likewise, the alert icon updates only through the registered alert message
                    // or a later selection change.
                    LegacyFuncs.SetupPatientAlert(Handle, _selectedPatientId);
                    break;
                case "More Information (Dial)":
                    DoSwitchToMoreInformation();
                    break;
                // Both spellings are accepted; the designer's items all use "Guarantor Notes".
                case "Guarantor Note":
                case "Guarantor Notes":
                    // Passes a zero handle as the second argument together with the guarantor id.
                    // GuarNote_Exited runs as soon as this call returns.
                    LegacyFuncs.EditGuarNotes(Handle, (IntPtr)0, thisPatient.GuarantorId);
                    // Make sure we catch the exit and change mainform color
                    GuarNote_Exited();
                    break;
                case "Treatment Planner":
                    // Example: id 57 and a form handle of 1234 give "/ID57 /CHND1234/DATE0"; the
                    // window handle is passed as its decimal text.
                    strCmdArgs = "/ID" + _selectedPatientId.ToString() + " /CHND" + Handle.ToString() + "/DATE0";
                    RallatoLauncherFuncs.LaunchPelneroApp("TxPlanner.exe", strCmdArgs);
                    break;
                case "Other Appointments":
                    LegacyFuncs.ShowOtherAppointmentsList(_selectedPatientId);
                    break;
                case "Copy to Clipboard":
                    // Copies the list as tab-separated text to the clipboard, without the
                    // IncludeHiddenColumns option that Create Letters sets.
                    Cursor.Current = Cursors.WaitCursor;

                    var exporter = new ListManagerExport(objectListView1);
                    Clipboard.SetText(exporter.ExportTo(ListManagerExport.ExportFormat.TabSeparated));

                    Cursor.Current = Cursors.Default;

                    break;
                // Writes the list plus three id columns to a sibling of the data file with "B"
                // added to its base name, so "C:\lists\r.txt" becomes "C:\lists\rB.txt". It then
                // asks whether to log to the Office Journal before merging.
                case "Create Letters":

                    // Do the Mapping Columns

                    var outFilePath = Path.GetDirectoryName(_lettersOutfile) + Path.DirectorySeparatorChar
                                    + Path.GetFileNameWithoutExtension(_lettersOutfile) + "B" + Path.GetExtension(_lettersOutfile);

                    // These columns are added to AllColumns but not to Columns, so they never
                    // appear on screen. They reach the export only because IncludeHiddenColumns is
                    // set below.
                    var rallatoPatIdColumnMap = new OLVColumn
                    {
                        AspectName = "PatID",
                        Name = "PatID",
                        Text = "PatID"
                    };
                    objectListView1.AllColumns.Add(rallatoPatIdColumnMap);

                    var rallatoReferralIdColumnMap = new OLVColumn
                    {
                        AspectName = "ReferralID",
                        Name = "ReferralID",
                        Text = "ReferralID"
                    };
                    objectListView1.AllColumns.Add(rallatoReferralIdColumnMap);

                    var rallatoProvidColumnMap = new OLVColumn
                    {
                        AspectName = "ProvID",
                        Name = "ProvID",
                        Text = "ProvID"
                    };

                    objectListView1.AllColumns.Add(rallatoProvidColumnMap);


                    // Including hidden columns exports the three id columns alongside every other
                    // column the list knows about.
                    var tableText =
                            new ListManagerExport(objectListView1)
                            {
                                IncludeHiddenColumns = true
                            }.ExportTo(ListManagerExport.ExportFormat.TabSeparated);

                    // File.CreateText creates the file or overwrites it, so a "B" file from an
                    // earlier run is replaced.
                    using (StreamWriter file = File.CreateText(outFilePath))
                    {
                        file.Write(tableText);
                    }
                    var bAskToLogPatLetter = false;
                    // Yes merges and asks to log the letters; No merges without logging; Cancel
                    // skips the merge and only starts the watcher.
                    var result = MessageBox.Show("Letters will be created using the patients listed in the List Manager.\n\n" +
                                                 "Add to Office Journal?", @"Pelnero List Manager",
                                                 MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (result == DialogResult.Cancel)
                    {
                        // Run Rallato Watcher
                        RunRallatoWatcher();
                    }
                    else
                    {
                        if (result == DialogResult.Yes)
                        {
                            bAskToLogPatLetter = true;
                        }
                        // The template and title come from the command line or from their
                        // placeholders.
                        QueryLetterMerge.LetterMerge(_lettersDoctemplate, outFilePath, false, bAskToLogPatLetter, _lettersTitlestring);
                        // Run Rallato Watcher
                        RunRallatoWatcher();

                        // On this path the three temporary columns are removed after the merge
                        // call and the watcher start.
                        objectListView1.AllColumns.Remove(rallatoPatIdColumnMap);
                        objectListView1.AllColumns.Remove(rallatoReferralIdColumnMap);
                        objectListView1.AllColumns.Remove(rallatoProvidColumnMap);

                    }
                    break;
                case "Hide Patient":
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        // Example: with 5 rows and all 5 selected, the action is refused; with 4
                        // selected, those rows are removed and 1 remains.
                        if (objectListView1.SelectedObjects.Count == objectListView1.GetItemCount())
                        {
                            MessageBox.Show("All rows have been selected to be hidden and this action cannot be performed. At least one row must be displayed.",
                                            @"Pelnero List Manager", MessageBoxButtons.OK);
                        }
                        else
                        {
                            objectListView1.RemoveObjects(objectListView1.SelectedObjects);
                            Cursor.Current = Cursors.WaitCursor;
                        }
                        break;
                    }
                case "Print Setup":
                    {
                        // Opens the printer's page-setup dialog. PrintPage later reads the chosen
                        // orientation from e.PageSettings.
                        listViewPrinter1.PageSetup();
                        break;
                    }
                case "Preview/Print":
                    {
                        // Both "Preview/Print" and "Print" open the print preview.
                        listViewPrinter1.PrintPreview();
                        break;
                    }
                case "Print":
                    {
                        listViewPrinter1.PrintPreview();
                        break;
                    }
                case "Exit":
                    // Application.Exit closes every form on the application's message loop rather
                    // than only this one.
                    Application.Exit();
                    break;
                case "Pelnero Help":
                    // The help topic depends on the business-rule region: one region gets its own
                    // topic, and all others get the default.
                    if (BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.DentalTeamSolutions)
                    {
                        ContextSensitiveHelpController.OpenHelp(HelpTopic.ListManHelpDEUID17);
                    }
                    else
                    {
                        ContextSensitiveHelpController.OpenHelp(HelpTopic.ListManHelpUID17);
                    }
                    break;
                case "Chat with Support":
                    // When the named feature flag is on, a chat program is launched with fixed
                    // arguments; otherwise the online-support URL opens.
                    if (FeatuerFlipperHelper.FeatureFlipperHelper.IsFeatureEnabled("PelneroChatAvailable"))
                    {
                        RallatoLauncherFuncs.LaunchPelneroApp(
                            "CXOneChatBot.exe", "00000000-0000-0000-0000-000000000000 Toolbar Appointments");
                    }
                    else
                    {
                        RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.onlineSupport);
                    }
                    
                    break;
                case "Remote Assistance":
                    // Remote Assistance and Enhancement Request each open a URL chosen by enum
                    // type.
                    RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.remoteAssist);
                    break;
                case "Enhancement Request":
                    RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.enhanceRequest);
                    break;
                // The label ends in a single ellipsis character, not three dots, and must match
                // the item text exactly.
                case "About Pelnero…":
                    HelpAboutForm.Launch(this);
                    break;
            }

            var dtAfter = DateTime.Now;
            dtAfter.Subtract(dtBefore);

        }

        /// <summary>
        /// Starts the merge-watcher program from this program's own directory, passing only the "B"
        /// file name without its directory, which is the same name Create Letters writes. It starts
        /// only when EnsureFileIsProperlySigned returns true. Any exception, such as a missing
        /// program, goes to the console, and the user sees nothing.
        /// </summary>
        private void RunRallatoWatcher()
        {
            try
            {
                var myProcess = new Process();
                myProcess.StartInfo.FileName =
                    AppDomain.CurrentDomain.BaseDirectory + "RALLATOMergeWatcher.exe";
                // Run the merge helper to watch and consume the doc file...
                myProcess.StartInfo.Arguments = Path.GetFileNameWithoutExtension(_lettersOutfile) + "B" + Path.GetExtension(_lettersOutfile);
                if (CertificateChecker.EnsureFileIsProperlySigned(myProcess.StartInfo.FileName, false))
                {
                    myProcess.Start();
                }
            }
            catch (Exception ex)
            {
                Console.Write(@"Error running RunRallatoWatcher [" + ex.Message + @"]");
            }
        }
        /// <summary>
        /// Runs an application from the install directory stored in settings and attaches an Exited
        /// handler chosen by name. "Questionaire_Exited" and "DocCenter_Exited" are the names
        /// passed from HandleItemClick. Any unmatched name starts the program with no handler
        /// attached.
        /// </summary>
        [Obsolete("This is a poor way to accomplish this use Registered windows messages instead")]
        private void LaunchPelneroFlagExit(string exitEvent, string aApplication, string aParamString)
        {

            // Reads General/Exepath, falling back to the built-in folder. The value is joined to
            // the program name by plain concatenation, so a stored path needs a trailing
            // separator.
            var dirPath = RegFuncs.GetAppSettingsString("General", "Exepath", @"C:\Pelnero\") ?? (@"C:\Pelnero\");
            try
            {
                var myProcess = new Process();
                myProcess.StartInfo.FileName = dirPath + aApplication;
                myProcess.StartInfo.Arguments = aParamString;
                myProcess.StartInfo.WorkingDirectory = dirPath;
                // Process.Exited is raised only when EnableRaisingEvents is true.
                myProcess.EnableRaisingEvents = true;
                // With SynchronizingObject set to the form, Exited runs on the form's UI thread,
                // so the handlers can change toolbar images.
                myProcess.SynchronizingObject = this;
                switch (exitEvent)
                {
                    case "Rx_Exited":
                        myProcess.Exited += new EventHandler(Rx_Exited);
                        break;
                    case "Questionaire_Exited":
                        myProcess.Exited += new EventHandler(Questionaire_Exited);
                        break;
                    case "DocCenter_Exited":
                        myProcess.Exited += new EventHandler(DocCenter_Exited);
                        break;
                }


                // When the signature check fails, nothing starts and no message is shown.
                if (CertificateChecker.EnsureFileIsProperlySigned(myProcess.StartInfo.FileName, false))
                {
                    myProcess.Start();
                }
            }
            catch (System.Exception ex)
            {
                Console.Write(@"Error running LaunchPelneroFlagExit [" + ex.Message + @"]");
            }
        }
        /// <summary>
        /// Each exit handler reads _selectedPatientId when it runs, not the id at launch. If
        /// patient 60 is selected while the program opened for 57 is still running, the icon shows
        /// patient 60's state.
        /// </summary>
        private void GuarNote_Exited()
        {
            var patient = new Patient(_selectedPatientId);
            ChangeGuarNoteToolbarColor(patient.HasGuarantorNote);
        }
        /// <summary>
        /// Attached only when LaunchPelneroFlagExit receives the name "Rx_Exited".
        /// </summary>
        private void Rx_Exited(object sender, EventArgs e)
        {
            var patient = new Patient(_selectedPatientId);
            ChangePrescriptionToolbarColor(patient.HasRx);
        }
        private void Questionaire_Exited(object sender, EventArgs e)
        {
            // Only this handler skips the lookup when no patient is selected.
            if (_selectedPatientId != 0)
            {
                var patient = new Patient(_selectedPatientId);
                ChangeQuestionaireToolbarColor(patient.HasQuestionnaire);
            }
        }
        private void DocCenter_Exited(object sender, EventArgs e)
        {
            var patient = new Patient(_selectedPatientId);
            ChangeDocumentToolbarColor(patient.HasDocumentCenterAttachments);
        }

        /// <summary>
        /// Because CheckOnClick is set, Checked already holds the new state when Click fires. Both
        /// branches set LastSortOrder to Descending and differ only in the icon. ShowGroups then
        /// follows Checked, Rebuild regroups or re-sorts, and a simulated header click on column 0
        /// makes the control sort again with the new grouping.
        /// </summary>
        private void groupByTBarCheckbox_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // Requires at least two entries in AllColumns. Index 1 is the second column in
            // AllColumns order, not necessarily the second one displayed.
            objectListView1.SecondarySortColumn = objectListView1.AllColumns[1];
            objectListView1.SecondarySortOrder = SortOrder.Ascending;


            if (((ToolStripButton)sender).Checked)
            {

                ((ToolStripButton)sender).Image = Properties.Resources.Group_By_On_22;
                objectListView1.LastSortOrder = SortOrder.Descending;
            }
            else
            {
                ((ToolStripButton)sender).Image = Properties.Resources.Group_By_Off_22;
                objectListView1.LastSortOrder = SortOrder.Descending;
            }

            // ShowGroups must be set before Rebuild, because Rebuild branches on it.
            objectListView1.ShowGroups = ((ToolStripButton)sender).Checked;
            Rebuild();
            // yuck
            objectListView1.HandleColumnClick(this, new ColumnClickEventArgs(0));
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The Resource Center item has its own handler instead of HandleMenuItem_Click, so its
        /// text never goes through HandleItemClick.
        /// </summary>
        private void pelneroResourceCenterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RallatoLauncherFuncs.LaunchHelpURL(RallatoLauncherFuncs.EHelpURLType.resourceCenter);
        }
        #endregion

        #region ISettingEngineAware Members
        /// <summary>
        /// Nothing is persisted; an empty SettingsArray is returned each time.
        /// </summary>
        public SettingsArray GetSaveSettings()
        {
            return new SettingsArray();
        }

        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            // Nothing to do here...
        }

        #endregion

        /// <summary>
        /// When checked, each column shows its raw name from ColumnLookUp[AspectName].AspectName;
        /// when unchecked, the caption stored in the column's Tag is restored. Every column in
        /// AllColumns needs its AspectName as a lookup key, or the indexer throws
        /// KeyNotFoundException. The unchecked path casts Tag to string, so a null Tag leaves a
        /// null caption. RefreshAll also reads this toggle's state.
        /// </summary>
        private void columnNameTBar_CheckedChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            objectListView1.BeginUpdate();
            if (((ToolStripButton)sender).Checked)
            {
                ((ToolStripButton)sender).Image = Properties.Resources.Column_Names_01_short;

                for (var i = 0; i < objectListView1.AllColumns.Count; i++)
                {
                    objectListView1.AllColumns[i].Text = OlvColumnHeader.ColumnLookUp[
                                                                                          objectListView1.AllColumns[i].AspectName].AspectName;

                }

            }
            else
            {
                ((ToolStripButton)sender).Image = Properties.Resources.Column_Names_01_long;
                for (var i = 0; i < objectListView1.AllColumns.Count; i++)
                {
                    objectListView1.AllColumns[i].Text = (string)objectListView1.AllColumns[i].Tag;
                }
            }
            // Headers are refitted after the captions change, since short and long names differ in
            // width.
            objectListView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            objectListView1.EndUpdate();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Every selection change, including clearing the selection, recomputes enabled items and
        /// icons.
        /// </summary>
        private void objectListView1_SelectionChanged(object sender, EventArgs e)
        {
            UpdateToolbarMenu();
        }

        /// <summary>
        /// The file is loaded only once the form is shown; a file error ends the process from
        /// inside this call. The toolbar is then set from the initial state with no selection.
        /// </summary>
        private void ListManagerForm_Shown(object sender, EventArgs e)
        {
            LoadDataFromOutFile(_lettersOutfile);
            UpdateToolbarMenu();
        }

        private void contextMenuStrip1_MouseLeave(object sender, EventArgs e)
        {
            // Hides the menu as soon as the pointer leaves it, so it does not stay open after the
            // mouse moves away.
            contextMenuStrip1.Hide();
        }

        /// <summary>
        /// The bring-to-front message only activates the form; every other message is checked
        /// against the registered patient messages. base.WndProc runs afterwards for every message,
        /// so normal processing always continues.
        /// </summary>
        protected override void WndProc(ref Message m)
        {

            if (m.Msg == Program.RallatoBringlistmanagertofrontMsg)
            {
                Activate();
            }
            else
            {
                ConsumeRegisteredRallatoMessages(ref m);
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Acts only when WParam carries the currently selected, non-zero patient id. Example:
        /// WParam 57 with patient 57 selected refreshes the picture or alert icon from a new
        /// Patient record; with 60 selected, or no patient selected, the message is ignored.
        /// </summary>
        private void ConsumeRegisteredRallatoMessages(ref Message msg)
        {
            if (msg.Msg == _patientPictMessage || msg.Msg == _patAlertMessage)
            {
                if (_selectedPatientId != 0 && _selectedPatientId == (int)msg.WParam)
                {
                    var patient = new Patient(_selectedPatientId);
                    if (msg.Msg == _patientPictMessage)
                    {
                        var patImage = patient.GetPatientPicture(22, 22, false);
                        ChangePatPictToolbarColor(patImage);
                    }
                    else if (msg.Msg == _patAlertMessage)
                    {
                        ChangePatAlertToolbarColor(patient.HasPatientAlert);
                    }
                }
            }
        }
    }
}
