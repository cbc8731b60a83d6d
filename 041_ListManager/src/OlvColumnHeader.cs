/*
 * Builds the columns of an ObjectListView from a caller-chosen list of column descriptors, then
 * attaches grouping titles, display text and alignment to those columns. A static dictionary maps
 * each known field key to a descriptor, and GenerateListViewColumns reads it to label each column
 * with either a short name or a long title. SetGroupCustomSorts must run afterwards with the same
 * list. Each of its helpers finds a column by the position of a matching AspectName in that list
 * and uses that position as an index into AllColumns. Fields fall into string, address, date,
 * time, decimal, money and integer groups, and dates are grouped by month.
 */
#region Using directives
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Controls.Welvavel;
#endregion

namespace ListManager
{
    /// <summary>
    /// Pairs a field key (AspectName) with a human-readable Title. Instances serve two roles: as
    /// entries of the ColumnLookUp table, and as the ordered list of columns a caller wants shown.
    /// </summary>
    public class OlvColumnHeader
    {
        #region Constructors
        /// <summary>
        /// Parameterless Constructor
        /// </summary>
        public OlvColumnHeader()
        {
        }

        /// <summary>
        ///Constructor for ColumnHeader Manager
        /// </summary>
        public OlvColumnHeader(string cAspectName, string cTitle)
        {
            // No validation is done here. A null or unknown aspect name is only noticed later,
            // when GenerateListViewColumns uses it as a dictionary key.
            AspectName = cAspectName;
            Title = cTitle;
        }
        #endregion
        #region Public Properties

        /// <summary>
        /// Holds the field key. GenerateListViewColumns uses it as the key into ColumnLookUp.
        /// GetColumnIndexFromAspectName compares it by exact, case-sensitive string equality, so
        /// spelling must match the dictionary keys and the field lists in SetGroupCustomSorts.
        /// </summary>
        public string AspectName { get; set; }

        /// <summary>
        /// Holds the long, user-facing caption. GenerateListViewColumns shows it as the header text
        /// in long mode and puts it into the column Tag in both modes.
        /// </summary>
        public string Title { get; set; }
        #endregion
        #region Public Methods
        /// <summary>
        /// Builds the List View Columns
        /// </summary>
        /// <param name="objListView"></param>
        /// <param name="nameSizeList"></param>
        public static void GenerateListViewColumns(ObjectListView objListView, List<OlvColumnHeader> nameSizeList,
            bool bShortColumnNames)
        {
            // Existing columns are discarded first, so after this call AllColumns holds exactly
            // one column per entry of nameSizeList, in list order. SetGroupCustomSorts depends on
            // that one-to-one order. Every header.AspectName must be a key of ColumnLookUp, or the
            // indexer throws KeyNotFoundException part way through, leaving the list view with
            // only the columns added so far.
            objListView.AllColumns.Clear();
            // Both branches set the column's AspectName from the caller's list, not from the
            // dictionary entry. The flag only changes which dictionary value becomes the visible
            // header text.
            if (bShortColumnNames)
            {
                foreach (var header in nameSizeList)
                {
                    OLVColumn aColumn = new OLVColumn();
                    aColumn.AspectName = header.AspectName;
                    // In short mode the header shows the dictionary entry's AspectName. For most
                    // keys that is the key itself, e.g. "LName" shows "LName". For keys such as
                    // "SS", "OtherID", "State", "Zip" and the *_CitySTZip entries, it is the
                    // string built from RegionSpecificStringGetter when the dictionary was filled.
                    aColumn.Text = ColumnLookUp[header.AspectName].AspectName;
                    // The long title is kept in the Tag, so it stays reachable even though the
                    // header only shows the short name.
                    aColumn.Tag = ColumnLookUp[header.AspectName].Title;
                    objListView.AllColumns.Add(aColumn);
                }
            }
            else
            {
                foreach (var header in nameSizeList)
                {
                    OLVColumn aColumn = new OLVColumn();
                    aColumn.AspectName = header.AspectName;
                    // In long mode the header shows the long title, e.g. key "LName" is shown as
                    // "Patient Last Name".
                    aColumn.Text = ColumnLookUp[header.AspectName].Title;
                    // Tag and Text are the same string here, so code that reads the Tag gets the
                    // long title in both modes.
                    aColumn.Tag = aColumn.Text;
                    objListView.AllColumns.Add(aColumn);
                }
            }
            // Changes to AllColumns are only made visible after the rebuild. The auto-resize that
            // follows must come after it so it sizes the new columns rather than the old ones.
            objListView.RebuildColumns();
            // Widths are fitted to the header text, not the cell contents, so in short mode
            // columns come out narrower than in long mode.
            objListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
        }
        #endregion

        #region Static Fields

        /// <summary>
        /// Static and readonly, the table is filled once when the type is first used. The
        /// RegionSpecificStringGetter calls inside it are evaluated at that moment, and their
        /// results stay fixed for the life of the process. Each key must be unique: a repeated key
        /// in this collection initializer throws while the type initializes, which makes every
        /// member of this class unusable. Keys are what callers put in AspectName; the entry's own
        /// AspectName is the short header text.
        /// </summary>
        public static readonly Dictionary<string, OlvColumnHeader> ColumnLookUp = new Dictionary<string, OlvColumnHeader>
            {
                {"PatReferral", new OlvColumnHeader {AspectName = "PatReferral", Title = "Patient Last Referral Date"}},
                {"LName", new OlvColumnHeader {AspectName = "LName", Title = "Patient Last Name"}},
                {"FName", new OlvColumnHeader {AspectName = "FName", Title = "Patient First Name"}},
                {"MI", new OlvColumnHeader {AspectName = "MI", Title = "Patient MI"}},
                {"PrefName", new OlvColumnHeader {AspectName = "PrefName", Title = "Patient Preferred Name"}},
                {"Chart", new OlvColumnHeader {AspectName = "Chart", Title = "Patient Chart #"}},
                {"Gender", new OlvColumnHeader {AspectName = "Gender", Title = "Patient Gender"}},
                {"Status", new OlvColumnHeader {AspectName = "Status", Title = "Patient Status"}},
                {"FamPos", new OlvColumnHeader {AspectName = "FamPos", Title = "Patient Family Position"}},
                {"BirthDate", new OlvColumnHeader {AspectName = "BirthDate", Title = "Patient Birth Date"}},
                {"FirstVisit", new OlvColumnHeader {AspectName = "FirstVisit", Title = "Patient First Visit"}},
                {"WPhone", new OlvColumnHeader {AspectName = "WPhone", Title = "Patient Work Phone"}},
                {"WExt", new OlvColumnHeader {AspectName = "WExt", Title = "Patient Work Ext"}},
                {
                    "SS",
                    new OlvColumnHeader
                        {AspectName = RegionSpecificStringGetter.GetTINString(false), Title =   "Patient " + RegionSpecificStringGetter.GetTINStringForReports(false)}
                },
                {
                    "HealthHistory",
                    new OlvColumnHeader {AspectName = "HealthHistory", Title = "Patient Health History"}
                },
                {"Salutation", new OlvColumnHeader {AspectName = "Salutation", Title = "Patient Salutation"}},
                {"Title", new OlvColumnHeader {AspectName = "Title", Title = "Patient Title"}},
                {
                    "OtherID",
                    new OlvColumnHeader
                        {AspectName = RegionSpecificStringGetter.GetOtherId(true), Title = "Patient " + RegionSpecificStringGetter.GetOtherId(false)}
                },
                {"Street", new OlvColumnHeader {AspectName = "Street", Title = "Patient Street 1"}},
                {"Street2", new OlvColumnHeader {AspectName = "Street2", Title = "Patient Street 2"}},
                {"City", new OlvColumnHeader {AspectName = "City", Title = "Patient City"}},
                {"State", new OlvColumnHeader{AspectName = RegionSpecificStringGetter.GetLocationString(), Title = "Patient "+RegionSpecificStringGetter.GetLocationString()}},
                {"Zip", new OlvColumnHeader{ AspectName = RegionSpecificStringGetter.GetMailSortString(), Title = "Patient "+RegionSpecificStringGetter.GetMailSortString()}},
                {"HPhone", new OlvColumnHeader {AspectName = "HPhone", Title = "Patient Home Phone"}},
                {"Guar_LName", new OlvColumnHeader {AspectName = "Guar_LName", Title = "Guarantor Last Name"}},
                {"Guar_FName", new OlvColumnHeader {AspectName = "Guar_FName", Title = "Guarantor First Name"}},
                {"Aging_0", new OlvColumnHeader {AspectName = "Aging_0", Title = "Aging 0-30"}},
                {"Aging_30", new OlvColumnHeader {AspectName = "Aging_30", Title = "Aging 31-60"}},
                {"Aging_60", new OlvColumnHeader {AspectName = "Aging_60", Title = "Aging 61-90"}},
                {
                    "Aging_90",
                    new OlvColumnHeader {AspectName = "Aging_90", Title = "Aging Over 90"}
                },
                {"Billing_Type", new OlvColumnHeader {AspectName = "Billing_Type", Title = "Billing Type"}},
                {"Balance", new OlvColumnHeader {AspectName = "Balance", Title = "Acct Balance"}},
                {"LastPayDate", new OlvColumnHeader {AspectName = "LastPayDate", Title = "Last Payment Date"}},
                {"LastPayAmt", new OlvColumnHeader {AspectName = "LastPayAmt", Title = "Last Payment Amt"}},
                {"PP_Total", new OlvColumnHeader {AspectName = "PP_Total", Title = "FD Pmt Plan Total"}},
                {"PP_Balance", new OlvColumnHeader {AspectName = "PP_Balance", Title = "FD Pmt Plan Balance"}},
                {"PP_Payment", new OlvColumnHeader {AspectName = "PP_Payment", Title = "FD Pmt Plan Amt"}},
                {
                    "PP_Payment_Date",
                    new OlvColumnHeader {AspectName = "PP_Payment_Date", Title = "FD Pmt Plan Pmt Date"}
                },
                {"Prov_Name", new OlvColumnHeader {AspectName = "Prov_Name", Title = "Provider 1 Name"}},
                {"Prov_Title", new OlvColumnHeader {AspectName = "Prov_Title", Title = "Provider 1 Title"}},
                {"Emp_Name", new OlvColumnHeader {AspectName = "Emp_Name", Title = "Employer Name"}},
                {"Emp_Add1", new OlvColumnHeader {AspectName = "Emp_Add1", Title = "Employer Street 1"}},
                {"Emp_Street2", new OlvColumnHeader {AspectName = "Emp_Street2", Title = "Employer Street 2"}},
                {"Emp_Add2", new OlvColumnHeader {AspectName = "Emp_Add2", Title = "Employer City, "+ RegionSpecificStringGetter.GetShortMailSortString(true)}},
                {"Emp_Phone", new OlvColumnHeader {AspectName = "Emp_Phone", Title = "Employer Phone"}},
                {"PIns_Name", new OlvColumnHeader {AspectName = "PIns_Name", Title = "Ins-Pr Name"}},
                {"PIns_RemBenf", new OlvColumnHeader {AspectName = "PIns_RemBenf", Title = "Ins-Pr Rem Benefits"}},
                {"SIns_Name", new OlvColumnHeader {AspectName = "SIns_Name", Title = "Ins-Sc Name"}},
                {"SIns_RemBenf", new OlvColumnHeader {AspectName = "SIns_RemBenf", Title = "Ins-Sc Rem Benefits"}},
                {"RefTo_Name", new OlvColumnHeader {AspectName = "RefTo_Name", Title = "Ref To Last Name"}},
                {"RefTo_Add1", new OlvColumnHeader {AspectName = "RefTo_Add1", Title = "Ref To Street 1"}},
                {"RefTo_Street2", new OlvColumnHeader {AspectName = "RefTo_Street2", Title = "Ref To Street 2"}},
                {"RefTo_Add2", new OlvColumnHeader {AspectName = "RefTo_Add2", Title = "Ref To City, "+ RegionSpecificStringGetter.GetShortMailSortString(true)}},
                {"RefTo_Phone", new OlvColumnHeader {AspectName = "RefTo_Phone", Title = "Ref To Phone"}},
                {"RefTo_Date", new OlvColumnHeader {AspectName = "RefTo_Date", Title = "Ref To Date"}},
                {"RefTo_FName", new OlvColumnHeader {AspectName = "RefTo_FName", Title = "Ref To First Name"}},
                {"RefTo_MI", new OlvColumnHeader {AspectName = "RefTo_MI", Title = "Ref To MI"}},
                {
                    "RefTo_Salutation",
                    new OlvColumnHeader {AspectName = "RefTo_Salutation", Title = "Ref To Salutation"}
                },
                {"RefBy_Name", new OlvColumnHeader {AspectName = "RefBy_Name", Title = "Ref By Last/Ref Name"}},
                {"RefBy_Add1", new OlvColumnHeader {AspectName = "RefBy_Add1", Title = "Ref By Street 1"}},
                {"RefBy_Street2", new OlvColumnHeader {AspectName = "RefBy_Street2", Title = "Ref By Street 2"}},
                {
                    "RefBy_Add2",
                    new OlvColumnHeader {AspectName = "RefBy_Add2", Title = "Ref By City, " + RegionSpecificStringGetter.GetShortMailSortString(true)}
                },
                {"RefBy_Phone", new OlvColumnHeader {AspectName = "RefBy_Phone", Title = "Ref By Phone"}},
                {"RefBy_FName", new OlvColumnHeader {AspectName = "RefBy_FName", Title = "Ref By First Name"}},
                {"RefBy_MI", new OlvColumnHeader {AspectName = "RefBy_MI", Title = "Ref By MI"}},
                {"RefBy_Salutation", new OlvColumnHeader {AspectName = "RefBy_Salutation", Title =   "Ref By Salutation"}},
                {"LastVisit", new OlvColumnHeader {AspectName = "LastVisit", Title = "Patient Last Visit Date"}},
                {"LastRef", new OlvColumnHeader {AspectName = "LastRef", Title = "Ref By Date"}},
                {"RefBy_Title", new OlvColumnHeader {AspectName = "RefBy_Title", Title =   "Ref By Title"}},
                {"RefTo_Title", new OlvColumnHeader {AspectName = "RefTo_Title", Title =   "Ref To Title"}},
                {"RefBy_EMail", new OlvColumnHeader {AspectName = "RefBy_EMail", Title =   "Ref By E-Mail"}},
                {"RefTo_EMail", new OlvColumnHeader {AspectName = "RefTo_EMail", Title =   "Ref To E-Mail"}},
                {"Appt_Date", new OlvColumnHeader {AspectName = "Appt_Date", Title =   "Appointment Date"}},
                {"Appt_Time", new OlvColumnHeader {AspectName = "Appt_Time", Title =   "Appointment Time"}},
                {"Appt_Reason", new OlvColumnHeader {AspectName = "Appt_Reason", Title =   "Appointment Reason"}},
                {"Appt_Name", new OlvColumnHeader {AspectName = "Appt_Name", Title =   "New Pat Appt Name"}},
                {"Appt_Provider", new OlvColumnHeader {AspectName = "Appt_Provider", Title =   "Appointment Provider"}},
                {"Appt_Phone", new OlvColumnHeader {AspectName = "Appt_Phone", Title =   "New Pat Appt Phone"}},
                {"Appt_Add1", new OlvColumnHeader {AspectName = "Appt_Add1", Title =   "New Pat Appt Street 1"}},
                {"Appt_Street2", new OlvColumnHeader {AspectName = "Appt_Street2", Title =   "New Pat Appt Street 2"}},
                {"Appt_Add2", new OlvColumnHeader {AspectName = "Appt_Add2", Title =   "New Pat Appt City, " + RegionSpecificStringGetter.GetShortMailSortString(true)}},
                {"CC_DueDate", new OlvColumnHeader {AspectName = "CC_DueDate", Title =   "CC Due Date"}},
                {"CC_TypeName", new OlvColumnHeader {AspectName = "CC_TypeName", Title =   "CC Type"}},
                {"CC_TypeDesc", new OlvColumnHeader {AspectName = "CC_TypeDesc", Title =   "CC Type Description"}},
                {
                    "CC_PriorWorkDate",
                    new OlvColumnHeader {AspectName = "CC_PriorWorkDate", Title = "CC Prior Work Date"}
                },
                {"CC_StatusType", new OlvColumnHeader {AspectName = "CC_StatusType", Title =   "CC Status"}},
                {"CC_StatusDesc", new OlvColumnHeader {AspectName = "CC_StatusDesc", Title =   "CC Status Description"}},
                {"CC_ApptDate", new OlvColumnHeader {AspectName = "CC_ApptDate", Title =   "CC Appt Date"}},
                {"CC_ApptTime", new OlvColumnHeader {AspectName = "CC_ApptTime", Title =   "CC Appt Time"}},
                {"CC_ApptReason", new OlvColumnHeader {AspectName = "CC_ApptReason", Title =   "CC Appt Reason"}},
                {"CC_ApptProv", new OlvColumnHeader {AspectName = "CC_ApptProv", Title =   "CC Appt Provider"}},
                {"EMailAddress", new OlvColumnHeader {AspectName = "EMailAddress", Title =   "Patient E-Mail"}},
                {"DriversLicense", new OlvColumnHeader {AspectName = "DriversLicense", Title =   "Patient Driver's License"}},
                {"Fax", new OlvColumnHeader {AspectName = "Fax", Title =   "Patient Fax"}},
                {"Pager", new OlvColumnHeader {AspectName = "Pager", Title =   "Patient Mobile"}},
                {"OtherPhone", new OlvColumnHeader {AspectName = "OtherPhone", Title =   "Patient Other Phone"}},
                {"Fee_Sched", new OlvColumnHeader {AspectName = "Fee_Sched", Title =   "Patient Fee Schedule"}},
                {
                    "LastMissedApptDate",
                    new OlvColumnHeader {AspectName = "LastMissedApptDate", Title = "Last Missed Appt Date"}
                },
                {"CC_Note", new OlvColumnHeader {AspectName = "CC_Note", Title =   "CC Note"}},
                {"PIns_GroupName", new OlvColumnHeader {AspectName = "PIns_GroupName", Title =   "Ins-Pr Group Name"}},
                {"PIns_Address", new OlvColumnHeader {AspectName = "PIns_Address", Title =   "Ins-Pr Street 1"}},
                {"PIns_Address2", new OlvColumnHeader {AspectName = "PIns_Address2", Title =   "Ins-Pr Street 2"}},
                {"PIns_CitySTZip", new OlvColumnHeader {AspectName = "PIns_City"+RegionSpecificStringGetter.GetShortMailSortString(true), Title =   "Ins-Pr City, " + RegionSpecificStringGetter.GetShortMailSortString(true)}},
                {"PIns_Phone", new OlvColumnHeader {AspectName = "PIns_Phone", Title =   "Ins-Pr Phone"}},
                {"PIns_PhoneExt", new OlvColumnHeader {AspectName = "PIns_PhoneExt", Title =   "Ins-Pr Phone Ext"}},
                {"PIns_Contact", new OlvColumnHeader {AspectName = "PIns_Contact", Title =   "Ins-Pr Contact"}},
                {"SIns_GroupName", new OlvColumnHeader {AspectName = "SIns_GroupName", Title =   "Ins-Sc Group Name"}},
                {"SIns_Address", new OlvColumnHeader {AspectName = "SIns_Address", Title =   "Ins-Sc Street 1"}},
                {"SIns_Address2", new OlvColumnHeader {AspectName = "SIns_Address2", Title =   "Ins-Sc Street 2"}},
                {"SIns_CitySTZip", new OlvColumnHeader {AspectName = "SIns_City"+ RegionSpecificStringGetter.GetShortMailSortString(true), Title =   "Ins-Sc City, " + RegionSpecificStringGetter.GetShortMailSortString(true)}},
                {"SIns_Phone", new OlvColumnHeader {AspectName = "SIns_Phone", Title =   "Ins-Sc Phone"}},
                {"SIns_PhoneExt", new OlvColumnHeader {AspectName = "SIns_PhoneExt", Title =   "Ins-Sc Phone Ext"}},
                {"SIns_Contact", new OlvColumnHeader {AspectName = "SIns_Contact", Title =   "Ins-Sc Contact"}},
                {"PMTP_Date", new OlvColumnHeader {AspectName = "PMTP_Date", Title =   "PA Date"}},
                {"PMTP_FinCharge", new OlvColumnHeader {AspectName = "PMTP_FinCharge", Title =   "PA Finance Chg %"}},
                {"PMTP_LateCharge", new OlvColumnHeader {AspectName = "PMTP_LateCharge", Title =   "PA Late Chg %"}},
                {"PMTP_Interval", new OlvColumnHeader {AspectName = "PMTP_Interval", Title =   "PA Interval"}},
                {"PMTP_Balance", new OlvColumnHeader {AspectName = "PMTP_Balance", Title =   "PA Bal Financed"}},
                {"PMTP_PaymentAmount",
                    new OlvColumnHeader {AspectName = "PMTP_PaymentAmount", Title = "PA Payment Amt"}},
                {
                    "PMTP_BalanceRemaining",
                    new OlvColumnHeader {AspectName = "PMTP_BalanceRemaining", Title = "PA Bal Remaining"}
                },
                {"PMTP_NextPmtDue", new OlvColumnHeader {AspectName = "PMTP_NextPmtDue", Title =   "PA Next Pmt Due Date"}},
                {"PMTP_AmountPastDue", new OlvColumnHeader {AspectName = "PMTP_AmountPastDue", Title =   "PA Amt Past Due"}},
                {"PMTP_RemPayments", new OlvColumnHeader {AspectName = "PMTP_RemPayments", Title =   "PA Remaining # of Pmts"}},
                {"PMTP_AmountDue", new OlvColumnHeader {AspectName = "PMTP_AmountDue", Title =   "PA Amt Due"}},
                {"PMTP_MissedPayments", new OlvColumnHeader {AspectName = "PMTP_MissedPayments", Title =   "PA # Pmts Missed"}},
                {"LastStmtDate", new OlvColumnHeader {AspectName = "LastStmtDate", Title =   "Last Statement Date"}},
                {"Practice_Name", new OlvColumnHeader {AspectName = "Practice_Name", Title =   "Practice Name"}},
                {"Practice_Address", new OlvColumnHeader {AspectName = "Practice_Address", Title =   "Practice Street 1"}},
                {"Practice_Address2", new OlvColumnHeader {AspectName = "Practice_Address2", Title =   "Practice Street 2"}},
                {
                    "Practice_CitySTZip",
                    new OlvColumnHeader {AspectName = "Practice_City"+RegionSpecificStringGetter.GetShortMailSortString(true), Title = "Practice City, "+RegionSpecificStringGetter.GetShortMailSortString(true)}
                },
                {"Practice_Phone", new OlvColumnHeader {AspectName = "Practice_Phone", Title =   "Practice Phone"}},
                {"Practice_PhoneExt", new OlvColumnHeader {AspectName = "Practice_PhoneExt", Title =   "Practice Phone Ext"}},
                {"Prov2_Name", new OlvColumnHeader {AspectName = "Prov2_Name", Title = "Provider 2 Name"}},
                {"Prov2_Title", new OlvColumnHeader {AspectName = "Prov2_Title", Title = "Provider 2 Title"}},
                {"Med_PIns_Name", new OlvColumnHeader {AspectName = "Med_PIns_Name", Title =   "Ins-Med Pr Name"}},
                {"Med_PIns_GroupName", new OlvColumnHeader {AspectName = "Med_PIns_GroupName", Title =   "Ins-Med Pr Group Name"}},
                {"Med_PIns_Address", new OlvColumnHeader {AspectName = "Med_PIns_Address", Title =   "Ins-Med Pr Street 1"}},
                {"Med_PIns_Address2", new OlvColumnHeader {AspectName = "Med_PIns_Address2", Title =   "Ins-Med Pr Street 2"}},
                {
                    "Med_PIns_CitySTZip",
                    new OlvColumnHeader {AspectName = "Med_PIns_City"+RegionSpecificStringGetter.GetShortMailSortString(true), Title = "Ins-Med Pr City, "+RegionSpecificStringGetter.GetShortMailSortString(true)}
                },
                {"Med_PIns_Phone", new OlvColumnHeader {AspectName = "Med_PIns_Phone", Title =   "Ins-Med Pr Phone"}},
                {"Med_PIns_PhoneExt", new OlvColumnHeader {AspectName = "Med_PIns_PhoneExt", Title =   "Ins-Med Pr Phone Ext"}},
                {"Med_PIns_Contact", new OlvColumnHeader {AspectName = "Med_PIns_Contact", Title =   "Ins-Med Pr Contact"}},
                {"Med_SIns_Name", new OlvColumnHeader {AspectName = "Med_SIns_Name", Title =   "Ins-Med Sc Name"}},
                {"Med_SIns_GroupName", new OlvColumnHeader {AspectName = "Med_SIns_GroupName", Title =   "Ins-Med Sc Group Name"}},
                {"Med_SIns_Address", new OlvColumnHeader {AspectName = "Med_SIns_Address", Title =   "Ins-Med Sc Street 1"}},
                {"Med_SIns_Address2", new OlvColumnHeader {AspectName = "Med_SIns_Address2", Title =   "Ins-Med Sc Street 2"}},
                {
                    "Med_SIns_CitySTZip",
                     new OlvColumnHeader{AspectName = "Med_SIns_City"+RegionSpecificStringGetter.GetShortMailSortString(true), Title =   "Ins-Med Sc City, " + RegionSpecificStringGetter.GetShortMailSortString(true)}
                },
                {"Med_SIns_Phone", new OlvColumnHeader {AspectName = "Med_SIns_Phone", Title =   "Ins-Med Sc Phone"}},
                {"Med_SIns_PhoneExt", new OlvColumnHeader {AspectName = "Med_SIns_PhoneExt", Title =   "Ins-Med Sc Phone Ext"}},
                {"Med_SIns_Contact", new OlvColumnHeader {AspectName = "Med_SIns_Contact", Title =   "Ins-Med Sc Contact"}}
            };

        #endregion

        #region group sorting Methods

        /// <summary>
        /// Sets the Groupcustomsorts.
        /// </summary>
        /// <param name="objListView"></param>
        public static void SetGroupCustomSorts(ObjectListView objListView, List<OlvColumnHeader> list)
        {
            // Columns named here get a group title that replaces a null key with " <no data>" and
            // shows any other key as-is. The names are matched against the caller's AspectNames,
            // so an entry whose spelling differs from the list's AspectName, including one built
            // from RegionSpecificStringGetter, simply matches no column and is skipped.
            var StringFields = new List<string>()
                {
                     "LName", "FName", "MI", "PrefName", "Chart", "Status", "FamPos",
                     "WPhone", "WExt", "SS", "HealthHistory", "Salutation", "Title", "OtherID",
                     "City", "State", "Zip", "HPhone",  "Guar_LName", "Guar_FName", 
                    "Prov_Name", "Prov_Title", "Emp_Name", "Emp_Add1", "Emp_Street2", 
                    "Emp_Add2", "Emp_Phone", "PIns_Name", "SIns_Name", "RefTo_Name", 
                    "RefTo_Add1", "RefTo_Street2", "RefTo_Add2", "RefTo_Phone", "RefTo_FName", 
                    "RefTo_MI", "RefTo_Salutation", "RefBy_Name", "RefBy_Add1", "RefBy_Street2", 
                    "RefBy_Add2", "RefBy_Phone", "RefBy_FName", "RefBy_MI", "RefBy_Salutation",
                    "RefBy_Title", "RefTo_Title", "RefBy_EMail", "RefTo_EMail", "Appt_Reason", 
                    "Appt_Name", "Appt_Provider", "Appt_Phone", "Appt_Add1", "Appt_Street2", 
                    "Appt_Add2", "CC_TypeName", "CC_TypeDesc", "CC_StatusType", "CC_StatusDesc", 
                    "CC_ApptReason", "CC_ApptProv", "EMailAddress", "DriversLicense",
                    "Fax", "Pager", "OtherPhone", "Fee_Sched", "CC_Note", "PIns_GroupName", 
                    "PIns_Address", "PIns_Address2", "PIns_CitySTZip", "PIns_Phone", "PIns_PhoneExt",
                    "PIns_Contact", "SIns_GroupName", "SIns_Address", "SIns_Address2", "SIns_CitySTZip",
                    "SIns_Phone", "SIns_PhoneExt", "SIns_Contact", "PMTP_Interval", "Practice_Name",
                    "Practice_Address", "Practice_Address2", "Practice_City"+RegionSpecificStringGetter.GetMailSortString(), 
                    "Practice_Phone",
                    "Practice_PhoneExt", "Prov2_Name", "Prov2_Title", 
                    "Med_PIns_Name", "Med_PIns_GroupName", "Med_PIns_Address", "Med_PIns_Address2",
                    "Med_PIns_CitySTZip", "Med_PIns_Phone", "Med_PIns_PhoneExt", "Med_PIns_Contact",
                    "Med_SIns_Name", "Med_SIns_GroupName", "Med_SIns_Address", "Med_SIns_Address2",
                    "Med_SIns_CitySTZip", "Med_SIns_Phone", "Med_SIns_PhoneExt", "Med_SIns_Contact"
                };

            // Street lines get the same null-to-" <no data>" title plus display text padded on the
            // left by GroupAddressSort.
            var AddressFields = new List<string>()
                 {
                    "Street", "Street2"
                 };

            // Each date field also needs a matching case in GroupDateSortCompare. Without one,
            // every row gets DateTime.MinValue as its group key and lands in the single " <no
            // data>" group.
            var DateFields = new List<string>()
                    {
                    "PatReferral", "FirstVisit", "BirthDate", "LastPayDate",
                    "PP_Payment_Date" ,  "RefTo_Date" , "LastVisit", "LastRef", "Appt_Date", 
                    "CC_DueDate" ,"CC_PriorWorkDate", "CC_ApptDate", 
                    "LastMissedApptDate" , "PMTP_Date" , "PMTP_NextPmtDue" , "LastStmtDate"
                    };

          

            // Each helper quietly does nothing when its field is absent from the list. Running all
            // three loops over fields the caller did not choose is therefore harmless.
            foreach (var item in StringFields)
            {
                OtherColumnSort(objListView,list, item);
            }

            // Street and Street2 are handled here rather than in the plain string loop, because
            // the house-number padding only applies to them.
            foreach (var item in AddressFields)
            {
                GroupAddressSort(objListView, list, item);
            }

            // These calls install a group key getter as well as converters, so date columns group
            // by month instead of by the exact value.
            foreach (var item in DateFields)
            {
                GroupDateSort(objListView, list, item);
            }

            // The delegate captures objListView. Each time a sort is requested, it replaces the
            // list view's item sorter with a new comparer built for the clicked column and
            // direction.
            objListView.CustomSorter =
                delegate (OLVColumn column, SortOrder order)
                {
                    // Assigning ListViewItemSorter hands item ordering to ColumnCustomComparer. No
                    // other ordering work is done in this delegate.
                    objListView.ListViewItemSorter = new ColumnCustomComparer(column, order);
                };

            //Gender column
           var i = GetColumnIndexFromAspectName(list, "Gender");
            // Gender has its own mapping: "M" becomes "Male", "F" becomes "Female", and any other
            // key, including null, becomes "Unknown".
            if (i >= 0)
            {
                // The (string) cast throws InvalidCastException if a group key is some other
                // non-null type, so the Gender aspect must yield strings or null.
                objListView.AllColumns[i].GroupKeyToTitleConverter = groupKey =>
                    (string) groupKey == "M" ? "Male" : (string) groupKey == "F" ? "Female" : "Unknown";
            }

            //times
            var TimeFields = new List<string>()
                {
                    "Appt_Time", "CC_ApptTime"
                };

            // Both decimal and money fields go through DecimalFormat, which right-aligns the
            // column and changes nothing else about the displayed value.
            var DecimalFields = new List<string>()
                {
                "PMTP_FinCharge" ,  "PMTP_LateCharge"
                };

            // Money amounts such as balances and aging buckets share the decimal treatment, so no
            // currency formatting is applied here.
            var MoneyFields = new List<string>()
                {   
                    "Aging_0", "Aging_30", "Aging_60", "Aging_90", "Balance", "LastPayAmt", 
                    "PP_Total", "PP_Balance", "PP_Payment" ,"PIns_RemBenf", "SIns_RemBenf", "PMTP_Balance", 
                    "PMTP_PaymentAmount" ,
                    "PMTP_BalanceRemaining" , "PMTP_AmountPastDue" , "PMTP_AmountDue"
                };

            // Integer-valued fields are right-aligned through NumberFormat. Like DecimalFormat, it
            // touches only TextAlign.
            var Ints = new List<string>()
                {
                  "Billing_Type" , "PMTP_RemPayments" , "PMTP_MissedPayments"
                };

            // Time columns get both a group title and display text. Both read the value as
            // DateTime and treat midnight as a special case.
            foreach (var item in TimeFields)
            {
                TimeFormat(objListView,list, item);
            }
            foreach (var item in DecimalFields)
            {
                DecimalFormat(objListView, list, item);
            }
            // Money fields reuse DecimalFormat, so in this method they behave exactly like the two
            // percentage fields above.
            foreach (var item in MoneyFields)
            {
                DecimalFormat(objListView, list, item);
            }
            // Runs last, after every converter is attached. The order of these formatting loops
            // does not matter, because each only sets alignment or converters on its own column.
            foreach (var item in Ints)
            {
                NumberFormat(objListView, list, item);
            }
        }

        #region group sorting delegates

        /// <summary>
        /// Gives a text column a group title for a missing value. The result of
        /// GetColumnIndexFromAspectName indexes AllColumns directly, which is only correct when the
        /// columns were built from the same list in the same order.
        /// </summary>
        static void OtherColumnSort(ObjectListView objListView, List<OlvColumnHeader> list, string columnName)
        {
            int i=GetColumnIndexFromAspectName(list, columnName);
            // The converter returns " <no data>", with a leading space, for a null key and
            // otherwise the key unchanged. A non-string, non-null key makes the cast throw
            // InvalidCastException.
            if (i>=0) {objListView.AllColumns[i].GroupKeyToTitleConverter = ((object groupKey) =>
                                                                     (string) groupKey == null
                                                                         ? " <no data>"
                                                                         : (string) groupKey); }
        }

        /// <summary>
        /// Sets only right alignment for an integer column. The index check keeps fields missing
        /// from the caller's list from touching any column.
        /// </summary>
        private static void NumberFormat(ObjectListView objListView, List<OlvColumnHeader> list, string columnName)
        {
            int i=GetColumnIndexFromAspectName(list, columnName);
            if (i>=0) { objListView.AllColumns[i].TextAlign = HorizontalAlignment.Right;}
        }
        /// <summary>
        /// Performs the same single step as NumberFormat, right-aligning the column. Grouping and
        /// display text keep whatever converters the column already has.
        /// </summary>
        private static void DecimalFormat(ObjectListView objListView,List<OlvColumnHeader>list, string columnName)
        {
            int i=GetColumnIndexFromAspectName(list, columnName);
            if (i>=0) { objListView.AllColumns[i].TextAlign = HorizontalAlignment.Right;}
        }

        /// <summary>
        /// Formats a time-of-day column, treating DateTime.MinValue as "no data" and midnight as an
        /// appointment with no time set.
        /// </summary>
        private static void TimeFormat(ObjectListView objListView,  List<OlvColumnHeader> list, string columnName)
        {
            int i=GetColumnIndexFromAspectName(list, columnName);
            // Returns early when the field is not among the chosen columns, so nothing is attached
            // to an unrelated column.
            if (i < 0) return;
            var column = objListView.AllColumns[i];
            column.TextAlign = HorizontalAlignment.Right;
            // The key is unboxed to DateTime, so a null or non-DateTime group key throws here. The
            // column's group keys must be DateTime values.
            column.GroupKeyToTitleConverter = key =>
                {
                    if ((DateTime) key == DateTime.MinValue)
                        return " <no data>";
                    var value = (DateTime) key;
                    var time = value.TimeOfDay;
                    // DateTime.Now.Date is midnight, so its TimeOfDay is TimeSpan.Zero. The
                    // comparison therefore tests whether the value's time is exactly 00:00, and
                    // the current date plays no part.
                    var today = DateTime.Now.Date.TimeOfDay;
                    // A MinValue key never reaches this point because the check above catches it.
                    // Only real dates whose time part is exactly midnight get this title.
                    if (time.CompareTo(today) == 0)
                        return " <Unscheduled Appt>";
                    // Alignment 8 pads the short time pattern of the current culture on the left
                    // to at least eight characters. Under en-US, for example, 9:05 AM becomes "
                    // 9:05 AM", with one leading space.
                    return string.Format("{0,8:t}", (DateTime) key);
                };

            // Cell text uses the same two rules as the group title, but shows an empty string
            // rather than a marker for both MinValue and midnight. Otherwise it shows the same
            // padded short time as the group title.
            column.AspectToStringConverter = x => ((DateTime) x == DateTime.MinValue ||
                                                   ((DateTime) x).TimeOfDay.CompareTo(
                                                       DateTime.Now.Date.TimeOfDay) == 0)
                                                      ? string.Empty
                                                      : string.Format("{0,8:t}", (DateTime) x);
        }

        /// <summary>
        /// Street columns get the same group title as plain text columns, plus display text padded
        /// on the left according to the number of leading digits.
        /// </summary>
        private static void GroupAddressSort(ObjectListView objListView, List<OlvColumnHeader> list, string columnName)
        {
            var i=GetColumnIndexFromAspectName(list, columnName);
            if (i<0) return;

            var column = objListView.AllColumns[i];
            
            // The title converter, like OtherColumnSort, maps a null key to " <no data>" and casts
            // any other key to string.
            column.GroupKeyToTitleConverter = groupKey => (string) groupKey == null ? " <no data>" : (string) groupKey;

            // Counts the leading digits of the street text and prepends spaces so the digit run
            // ends at the fifth character. "12 Main St" has 2 digits and gains 3 spaces, "12345
            // Elm" gains none, and "Box 9" has 0 digits and gains 5. With the numbers aligned, a
            // character-by-character comparison puts "    9 ..." before "   12 ..." because a
            // space orders below '1'.
            column.AspectToStringConverter = x =>
                {
                    var addRowNumberToZip = (string) x;
                    // A null value is passed through as null without padding.
                    if (addRowNumberToZip == null) return addRowNumberToZip;
                    //padding the values for accurate sorting
                    var num = 0;
                    // Parses each character on its own, so the count stops at the first character
                    // that is not a single digit. Digits after a letter or space are not counted.
                    foreach (var c in addRowNumberToZip)
                    {
                        int val;
                        // Breaking here means only the leading run is counted. "7B Oak" counts as
                        // 1 digit and gains 4 spaces.
                        if (!int.TryParse(c.ToString(), out val)) break;
                        num += 1;
                    }
                    // When the value starts with more than five digits, 5 - num is negative and
                    // the loop body never runs, so the text is returned unpadded.
                    for (var j = 0; j < 5 - num; j++)
                    {
                        addRowNumberToZip = " " + addRowNumberToZip;
                    }

                    return addRowNumberToZip;
                };
        }

        /// <summary>
        /// Groups a date column by calendar month, titles each group with the month name and year,
        /// and shows the cell as a short date, with DateTime.MinValue treated as empty.
        /// </summary>
        private static void GroupDateSort(ObjectListView objListView, List<OlvColumnHeader> list, string columnName)
        {
            var i=GetColumnIndexFromAspectName(list, columnName);
            if (i<0) return;
            
            var column = objListView.AllColumns[i];

            // The key getter receives the row object, not the aspect value. columnName is captured
            // so GroupDateSortCompare knows which PatientData property to read.
            column.GroupKeyGetter = rowObject => GroupDateSortCompare(columnName, rowObject);

            // Keys come from GroupDateSortCompare, so they are always first-of-month DateTime
            // values or DateTime.MinValue.
            column.GroupKeyToTitleConverter = key =>
                {
                    if ((DateTime)key == DateTime.MinValue) return " <no data>";
                    // "MMMM yyyy" gives the full month name in the current culture followed by the
                    // four-digit year. All days of one month therefore share a single title.
                    return ((DateTime)key).ToString("MMMM yyyy");
                };

            // The cell value is unboxed to DateTime, so the aspect must yield a DateTime. A
            // MinValue date shows as an empty cell rather than the earliest representable date.
            column.AspectToStringConverter = x =>
            {
                if ((DateTime)x == DateTime.MinValue) return string.Empty;
                return ((DateTime)x).ToShortDateString();
            };
        }

        /// <summary>
        /// Returns the first day of the month of the named PatientData date, boxed as object, for
        /// use as a group key. Any time part is dropped, so every value in one month yields the
        /// same key.
        /// </summary>
        private static object GroupDateSortCompare(string columnName, object rowObject)
        {
            // The cast throws InvalidCastException if the list view holds rows of any other type,
            // so date grouping assumes PatientData rows.
            var patient = (PatientData)rowObject;
            // ReSharper disable once AssignNullToNotNullAttribute
            DateTime date = DateTime.MinValue;

            // The case labels must match the names in the date field list of SetGroupCustomSorts.
            // An unmatched name falls through with date still at DateTime.MinValue, which the
            // title converter shows as " <no data>".
            switch (columnName)
            {
                case "PatReferral":
                    // A missing date stored as DateTime.MinValue maps to year 1, month 1, day 1,
                    // which is MinValue again. Empty dates therefore keep their " <no data>"
                    // grouping instead of becoming a real month.
                    date = new DateTime(patient.PatReferral.Year, patient.PatReferral.Month, 1);
                    break;
                case "FirstVisit":
                    date = new DateTime(patient.FirstVisit.Year, patient.FirstVisit.Month, 1);
                    break;
                case "BirthDate":
                    date = new DateTime(patient.BirthDate.Year, patient.BirthDate.Month, 1);
                    break;
                case "LastVisit":
                    date = new DateTime(patient.LastVisit.Year, patient.LastVisit.Month, 1);
                    break;
                case "LastPayDate":
                    date = new DateTime(patient.LastPayDate.Year, patient.LastPayDate.Month, 1);
                    break;
                case "PP_Payment_Date":
                    date = new DateTime(patient.PP_Payment_Date.Year, patient.PP_Payment_Date.Month, 1);
                    break;
                case "RefTo_Date":
                    date = new DateTime(patient.RefTo_Date.Year, patient.RefTo_Date.Month, 1);
                    break;
                case "LastRef":
                    date = new DateTime(patient.LastRef.Year, patient.LastRef.Month, 1);
                    break;
                case "Appt_Date":
                    date = new DateTime(patient.Appt_Date.Year, patient.Appt_Date.Month, 1);
                    break;
                case "CC_DueDate":
                    date = new DateTime(patient.CC_DueDate.Year, patient.CC_DueDate.Month, 1);
                    break;
                case "CC_PriorWorkDate":
                    date = new DateTime(patient.CC_PriorWorkDate.Year, patient.CC_PriorWorkDate.Month, 1);
                    break;
                case "CC_ApptDate":
                    date = new DateTime(patient.CC_ApptDate.Year, patient.CC_ApptDate.Month, 1);
                    break;
                case "LastMissedApptDate":
                    date = new DateTime(patient.LastMissedApptDate.Year, patient.LastMissedApptDate.Month, 1);
                    break;
                case "PMTP_Date":
                    date = new DateTime(patient.PMTP_Date.Year, patient.PMTP_Date.Month, 1);
                    break;
                case "PMTP_NextPmtDue":
                    date = new DateTime(patient.PMTP_NextPmtDue.Year, patient.PMTP_NextPmtDue.Month, 1);
                    break;
                case "LastStmtDate":
                    date = new DateTime(patient.LastStmtDate.Year, patient.LastStmtDate.Month, 1);
                    break;
                
            }
            // The DateTime is boxed here. The converters in GroupDateSort unbox it, which only
            // works because the key is a DateTime and not some other type.
            return date;
        }

        #endregion

        #endregion

        #region Utility Methods

        /// <summary>
        /// Linear search that returns the position of the first entry whose AspectName equals
        /// compare exactly, or -1 when none does or the list is empty. The position is only
        /// meaningful as an AllColumns index when GenerateListViewColumns built the columns from
        /// this same list. If two entries share a name, only the first is ever found.
        /// </summary>
        private static int GetColumnIndexFromAspectName(List<OlvColumnHeader> list,string compare)
        {
            var index = 0;
            var found = false;
            // A null entry in the list makes item.AspectName throw NullReferenceException before
            // any match is reported.
            foreach (var item in list)
            {
                if(item.AspectName==compare)
                {
                    found = true;
                    break;
                }
                index += 1;
            }
            // index is only trusted when a match set found. Without the flag, a full pass with no
            // match would leave index equal to the list's count instead of -1.
            if (found)
                return index;

            return -1;
        }
        #endregion
    }
}
