/*
 * Builds a fill-list window of open appointments and pending recalls and lets staff start text
 * messages to the selected people. The filters are date range, appointment type, provider and
 * minimum length. The constructor copies them from a setup view model into private fields.
 * PopulateObjectListView then runs one SQL query per list type, maps every result row into a
 * FillAppointmentListRecord tagged with its type, and hands the combined list to the list control.
 * When the setup dialog returns OK, the fields are copied again and the list is reloaded and
 * re-sorted. Selection changes drive the status text, the select-all toggle and the Send button.
 * Send and Text Setup split the selection into known patients and rows with patient id 0, and
 * refuse more than 40 distinct recipients. ShowForm reuses the instance kept in a static field,
 * and that field is cleared when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Rallato.POAssist;
using Rallato.POAssist.Appointments;
using Rallato.POAssist.Patients;
using Rallato.Shared.Legacy;
using Rallato.Common;
using Rallato.Common.Appointment;
using Rallato.Common.WinInvoke;
using Rallato.Persist;
using Rallato.Persist.Core;

using Brivino.Logging;
using Rallato.SettingsEngine;

using BlastASAP.Core.Controls;
using Rallato.Controls.Welvavel;

namespace BlastASAP.Core.Dialogs
{
    public partial class BlastAsapMainView : Form, ISettingEngineAware
    {
        /// <summary>
        /// Logger for load timings, toolbar timings and swallowed exceptions.
        /// </summary>
        private readonly ILog log = Logging.MakeLogger(typeof(BlastAsapMainView));
        /// <summary>
        /// Result of the broken-appointment query. It stays an empty list when Broken is not among
        /// the chosen types.
        /// </summary>
        private List<FillAppointmentListApptRecordBase> brokenAppointments;
        /// <summary>
        /// Result of the will-call query, which selects appointment status 101 instead of the
        /// broken list's 100.
        /// </summary>
        private List<FillAppointmentListApptRecordBase> willcallAppointments;
        private List<FillAppointmentListApptRecordBase> ASAPAppointments;
        private List<FillAppointmentListApptRecordBase> pinboardAppointments;
        /// <summary>
        /// The three NewPat lists come from the appointment list view, not the patient table. They
        /// hold only rows whose patient id comes back as 0, and they become records with an empty
        /// patient guid.
        /// </summary>
        private List<FillAppointmentListApptRecordBase> brokenNewPatAppointments;
        private List<FillAppointmentListApptRecordBase> ASAPNewPatAppointments;
        private List<FillAppointmentListApptRecordBase> pinboardNewPatAppointments;
        /// <summary>
        /// Pending recalls in the date range. They become records of type CC whose description
        /// comes from LoadRecallType.
        /// </summary>
        private List<FillAppointmentListRecallPendingRecordBase> patientRecalls;
        /// <summary>
        /// Chosen appointment types as one string. It is tested with Contains for "&lt;ALL&gt;",
        /// "Broken", "Will Call", "ASAP", "Pinboard" and "CC", so a null value clears every list on
        /// the next load.
        /// </summary>
        private String _apptTypes = "<ALL>";
        /// <summary>
        /// The upper and lower limits are written into the SQL as ToShortDateString text, so the
        /// query sees the date only, in the current culture's short format.
        /// </summary>
        private DateTime _upperLimitDate;
        private DateTime _lowerLimitDate;
        /// <summary>
        /// Either "&lt;ALL&gt;" or a comma-separated list of provider ids. Any other non-empty
        /// value adds a provid filter to every query.
        /// </summary>
        private String _provIds = "<ALL>";
        /// <summary>
        /// Label for rows with no usable value. It is used as the group title for out-of-range
        /// dates, empty notes and empty provider, phone or preferred-name keys, and as both
        /// clustering labels.
        /// </summary>
        private String _noDate = "[None]";
        /// <summary>
        /// Every appointment query keeps rows with apptlen greater than this value, so -1 lets any
        /// length from 0 up through. Values of 0 or less also drop the length test from the recall
        /// query.
        /// </summary>
        private Int32 _minimunLength = -1;
        /// <summary>
        /// Start is called without Reset, so the Elapsed value logged after each load adds up
        /// across all loads of this form instance.
        /// </summary>
        private System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// Instance reused by ShowForm. It is set when the form is created there and cleared in
        /// FormClosed.
        /// </summary>
        private static BlastAsapMainView blastMainView;
        /// <summary>
        /// True when the saved user settings file was applied. When false, the constructor applies
        /// the default sort and both Load handlers rebuild the columns.
        /// </summary>
        private bool settingsApplied;
        /// <summary>
        /// Name under which the settings engine reads and writes this form's user settings file.
        /// </summary>
        private const string CUSTFILENAME = "BlastAsap";
        /// <summary>
        /// The same object is passed to the setup dialog, so values edited there are read back from
        /// it after OK.
        /// </summary>
        private BlastASAPListSetupViewModel setupViewModel;
        /// <summary>
        /// Every appointment query starts from this text and adds clauses with " AND ...", so it
        /// must end inside its WHERE. Notes come from fullnotes of type 2 through a left join, so a
        /// missing note gives null. hasphoneprivacy is 1 when privacyflags is odd. apptdate falls
        /// back to orgdate and then brokendate. Only patients with status 1 are kept.
        /// </summary>
        private const string BASE_APPOINTMENT_SQL = "SELECT appt.patid, cast ( ( case when ( mod ( admin.patient.privacyflags,2 ) = 1 ) then 1 else 0 end ) as bit ) as hasphoneprivacy, apptid, notetext, coalesce ( admin.appt.apptdate, admin.appt.orgdate ,admin.appt.brokendate ) as apptdate, apptreason, apptlen, appttype, provid, TimeHr, TimeMin, patguid, pager AS mobilephone, lastname, firstname, mi, prefname, IsNewPatient FROM admin.Appt LEFT JOIN admin.fullnotes ON appt.apptid=fullnotes.noteid and fullnotes.notetype=2, admin.patient  WHERE appt.patid = patient.patid AND patient.status = 1";




        #region Form Code

        /// <summary>
        /// Order matters here. Columns must exist before the clustering and converter setup,
        /// settings must be applied before the filter values are read, and the lists must be
        /// non-null before the first load.
        /// </summary>
        public BlastAsapMainView()
        {
            // Creates the list control and its columns, which every step below uses.
            InitializeComponent();
            // The field has no initializer, so this is true on each construction and a fresh view
            // model supplies the filters.
            if (this.setupViewModel == null)
            {
                this.setupViewModel = new BlastASAPListSetupViewModel();
            }
            





            // EMPTY_LABEL and NULL_LABEL are static on ClusteringStrategy, so this label applies
            // to every column using that strategy, not just this form's columns.
            ClusteringStrategy.EMPTY_LABEL = _noDate;
            ClusteringStrategy.NULL_LABEL = _noDate;
            // The two date columns get MyClusteringStrategy and the provider column gets the base
            // strategy. The other columns keep whatever the control assigns.
            CCDueDateCol.ClusteringStrategy = new MyClusteringStrategy();
            ApptDateCol.ClusteringStrategy = new MyClusteringStrategy();
            ProviderCol.ClusteringStrategy = new ClusteringStrategy();
            SetupDateGrouping();
            SetupDateSorting();

            // Restores the saved user settings for this form. The returned flag decides below
            // whether the default sort is applied.
            settingsApplied = SettingsEngine.ApplySettingFile(this, CUSTFILENAME, ESettingFileType.User, "");

            // Copies the filter values that PopulateObjectListView reads. FillAppointmentSetup
            // repeats the same copy after the dialog returns OK.
            _upperLimitDate = this.setupViewModel.ToDate;
            _lowerLimitDate = this.setupViewModel.FromDate;
            _apptTypes = this.setupViewModel.ApptTypes;
            _provIds = this.setupViewModel.ProvIDs;
            _minimunLength = this.setupViewModel.MinimumLengthNum;

            
            // Each list starts empty. PopulateObjectListView can then call Clear on types that
            // were not chosen, and its mapping loops run over nothing for them.
            brokenAppointments = EntityCollection<FillAppointmentListApptRecordBase>.EmptyCollection();
            willcallAppointments = EntityCollection<FillAppointmentListApptRecordBase>.EmptyCollection();
            ASAPAppointments = EntityCollection<FillAppointmentListApptRecordBase>.EmptyCollection();
            pinboardAppointments = EntityCollection<FillAppointmentListApptRecordBase>.EmptyCollection();
            brokenNewPatAppointments = EntityCollection<FillAppointmentListApptRecordBase>.EmptyCollection();
            ASAPNewPatAppointments = EntityCollection<FillAppointmentListApptRecordBase>.EmptyCollection();
            pinboardNewPatAppointments = EntityCollection<FillAppointmentListApptRecordBase>.EmptyCollection();
            patientRecalls = EntityCollection<FillAppointmentListRecallPendingRecordBase>.EmptyCollection();
           
            // First load of the data, run before the form is shown.
            PopulateObjectListView();
            
            BlastAsapListWelvavelCtrl.RebuildColumns();

            // Saved settings are taken to carry the user's own sort. Without them, the default
            // provider, type and length sort is used.
            if (!this.settingsApplied)
            {
                SetDefaultSortOrder();
            }

            // Selects the first row, which also triggers the selection handler that fills the
            // status label and button states.
            BlastAsapListWelvavelCtrl.SelectedIndex = 0;
        }

        /// <summary>
        /// Sets how the two date columns render their values as text. Grouping is set in
        /// SetupDateGrouping.
        /// </summary>
        void SetupDateSorting()
        {

            ApptDateCol.AspectToStringConverter = delegate (object x)
            {
                // Any year more than 100 years from the current year renders blank. This covers
                // DateTime.MinValue (year 1), which every non-recall record gets as its CC due
                // date. The cast assumes the aspect value is a DateTime.
                if (((DateTime)x).Year > DateTime.Now.Year + 100 || ((DateTime)x).Year < DateTime.Now.Year - 100)
                {
                    return "";
                }
                else
                {
                    // A time of exactly midnight is treated as date-only. Otherwise the 12-hour
                    // time is appended, so 14:30 shows as ", 02:30 PM" after the date.
                    if (((DateTime)x).Hour == 0 && ((DateTime)x).Minute == 0)
                    {
                        return ((DateTime)x).ToString("MM/dd/yyyy");
                    }
                    else
                    {
                        return ((DateTime)x).ToString("MM/dd/yyyy, hh:mm tt");
                    }
                }
              };

            // CC due dates always render as date only, with the same 100-year rule for blank
            // values.
            CCDueDateCol.AspectToStringConverter = delegate (object x)
            {
                if (((DateTime)x).Year > DateTime.Now.Year + 100 || ((DateTime)x).Year < DateTime.Now.Year - 100)
                {
                    return "";
                }
                else
                {
                    return ((DateTime)x).ToString("MM/dd/yyyy");
                }
            };
        }

        /// <summary>
        /// Sets the group keys and group titles used when the list is grouped by a column.
        /// </summary>
        void SetupDateGrouping()
        {


            // Groups appointment dates by calendar month, with the key set to the first day of
            // that month and the time of day dropped.
            ApptDateCol.GroupKeyGetter = delegate (object rowObject)
            {
                // The cast assumes every row object is a FillAppointmentListRecord, which is all
                // PopulateObjectListView ever passes to SetObjects.
                FillAppointmentListRecord rec = (FillAppointmentListRecord)rowObject;

                DateTime gKey = new DateTime(rec.GetApptDate.Year, rec.GetApptDate.Month, 1);
                return gKey;
            };

            ApptDateCol.GroupKeyToTitleConverter = delegate (object groupKey)
            {   
                
                DateTime gKey = (DateTime)groupKey;
                // A month key outside ±100 years, such as the one built from DateTime.MinValue, is
                // titled with the no-date label instead of a month name.
                if (gKey.Year > DateTime.Now.Year + 100 || gKey.Year < DateTime.Now.Year -100)
                {
                    return this._noDate;
                }
                
                // Produces the full month name and four-digit year in the current culture.
                return  gKey.ToString("MMMM yyyy"); 
            };


            // Same monthly grouping for CC due dates. All non-recall rows therefore fall into the
            // MinValue month, titled with the no-date label.
            CCDueDateCol.GroupKeyGetter = delegate (object rowObject)
            {
                FillAppointmentListRecord rec = (FillAppointmentListRecord)rowObject;
                DateTime gKey = new DateTime(rec.GetCcDueDate.Year, rec.GetCcDueDate.Month, 1);
                return gKey;
            };

            CCDueDateCol.GroupKeyToTitleConverter = delegate (object groupKey)
            {
                DateTime gKey = (DateTime)groupKey;
                if (gKey.Year > DateTime.Now.Year + 100 || gKey.Year < DateTime.Now.Year - 100)
                {
                    return this._noDate;
                }
                return gKey.ToString("MMMM yyyy");
            };

            // A null note becomes an empty-string key, so rows with no note and rows with an empty
            // note form one group.
            AppointmentNote.GroupKeyGetter = delegate (object rowObject)
            {
                FillAppointmentListRecord rec = (FillAppointmentListRecord)rowObject;
                if (rec.GetAppointmentNote != null)
                {
                    return rec.GetAppointmentNote;
                }
                else
                {
                    return string.Empty;
                }
            };

            // The empty-string key produced above is shown with the no-date label rather than a
            // blank title.
            AppointmentNote.GroupKeyToTitleConverter = delegate (object groupKey)
            {
                string noteText = (string)groupKey;

                return ((noteText == string.Empty) ? this._noDate : noteText);
            };

            // The cast assumes the provider group key is a string. A null or empty key is shown
            // with the no-date label.
            ProviderCol.GroupKeyToTitleConverter = delegate (object groupKey)
            {
                string providerVal = (string)groupKey;

                return ((string.IsNullOrEmpty(providerVal)) ? this._noDate : providerVal);
            };

            // Same empty-key rule for mobile phone groups.
            MobilePhoneCol.GroupKeyToTitleConverter = delegate (object groupKey)
            {
                string providerVal = (string)groupKey;

                return ((string.IsNullOrEmpty(providerVal)) ? this._noDate : providerVal);
            };

            // Same empty-key rule for preferred-name groups. Rows built from the appointment list
            // view always have an empty preferred name.
            PreferredNameCol.GroupKeyToTitleConverter = delegate (object groupKey)
            {
                string providerVal = (string)groupKey;

                return ((string.IsNullOrEmpty(providerVal)) ? this._noDate : providerVal);
            };
        }

        /// <summary>
        /// Clears column filters and sorts by length, then type, then provider, all ascending. It
        /// runs inside BeginUpdate and EndUpdate so the list redraws once at the end.
        /// </summary>
        void SetDefaultSortOrder()
        {
            BlastAsapListWelvavelCtrl.BeginUpdate();
            BlastAsapListWelvavelCtrl.ResetColumnFiltering();
            // The sorts run in this order, so provider is the last one applied.
            BlastAsapListWelvavelCtrl.Sort(ApptLengthCol, SortOrder.Ascending);
            BlastAsapListWelvavelCtrl.Sort(FillListTypeCol, SortOrder.Ascending);
            BlastAsapListWelvavelCtrl.Sort(ProviderCol, SortOrder.Ascending);
            BlastAsapListWelvavelCtrl.EndUpdate();
        }
        
        /// <summary>
        /// Entry point from outside the form. It opens or raises the window only when the user has
        /// the appointment-lists menu right, and otherwise does nothing.
        /// </summary>
        public static void LaunchBlastAsapMainView()
        {
            if (Password.CheckRights(Rallato.Common.Security.EPermission.ApptBookApptListsMenu))
            {
                ShowForm();
            }
        }

        /// <summary>
        /// Keeps one window per process through the static field: it raises the existing window or
        /// builds a new one.
        /// </summary>
        private static void ShowForm()
        {
            // A minimized window is restored before BringToFront, so it becomes visible again.
            if (blastMainView != null)
            {
                //Restore to origianl state
                if (blastMainView.WindowState == FormWindowState.Minimized)
                {
                    blastMainView.WindowState = FormWindowState.Normal;
                }

                blastMainView.BringToFront();



                //Bring primary instance to front
            }
            else
            {
                // The wait cursor covers logging setup, the status check and the constructor's
                // first database load.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                Pelnero.Common.Main.IocContainer.InitializeLogging(); ;
                // The form is built only when the comm manager reports a good status. Otherwise a
                // web page is opened with the system's default handler instead of the window.
                DxConnectApi.CommManager manager = new DxConnectApi.CommManager();
                if (manager.RequestCommManagerStatus())
                {
                    // Stored before Show, so any later launch call finds and reuses this instance.
                    blastMainView = new BlastAsapMainView();                 
                    blastMainView.Show();

                }
                else
                {
                    System.Diagnostics.Process.Start("http://www.pelnero.example/DTXblast");
                }

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Builds all queries from the current filter fields, runs those for the chosen types on
        /// one connection, maps the results into records and replaces the list contents. Any
        /// exception is only logged, and if it happens before SetObjects the list keeps its
        /// previous rows.
        /// </summary>
        void PopulateObjectListView()
        {
            try
            {
                sw.Start();

                log.Info("PopulateObjectListView - Start Time: " + DateTime.Now.ToLongTimeString());

                // Broken appointments: status 100 with the broken date inside the range.
                string brokenApptSQL = string.Format("{0} AND brokendate >= '{1}' AND brokendate <= '{2}' AND appt.Status = 100 AND apptlen > {3}",
                    BASE_APPOINTMENT_SQL, this._lowerLimitDate.ToShortDateString(), this._upperLimitDate.ToShortDateString(),this._minimunLength);

                // Will-call appointments use the same date and length tests as broken ones, with
                // status 101.
                string willCallApptSQL = string.Format("{0} AND brokendate >= '{1}' AND brokendate <= '{2}'AND appt.Status = 101 AND apptlen > {3}",
                   BASE_APPOINTMENT_SQL, this._lowerLimitDate.ToShortDateString(), this._upperLimitDate.ToShortDateString(), this._minimunLength);

                // ASAP rows have apptflag 2. The two date tests are independent, so one of the
                // three dates can satisfy the lower bound while a different one satisfies the
                // upper bound.
                string asapApptSQL = string.Format("{0} AND apptflag = 2 AND apptlen > {1} AND  ((appt.Apptdate >= '{2}') OR (appt.orgdate >= '{2}') OR (appt.brokendate >= '{2}')) AND ((appt.apptdate <= '{3}') OR (appt.orgdate <= '{3}') OR (appt.brokendate <= '{3}')) ",
                    BASE_APPOINTMENT_SQL, this._minimunLength, this._lowerLimitDate.ToShortDateString(), this._upperLimitDate.ToShortDateString());

                // Pinboard rows have a non-zero pinboard value and a status other than -106, with
                // the same three-date range test as ASAP.
                string pinboardApptSQL = string.Format("{0} AND pinboard != 0  AND appt.status != -106 AND apptlen > {1} AND ((appt.Apptdate >= '{2}') OR (appt.orgdate >= '{2}') OR (appt.brokendate >= '{2}')) AND ((appt.apptdate <= '{3}') OR (appt.orgdate <= '{3}') OR (appt.brokendate <= '{3}')) ",
                 BASE_APPOINTMENT_SQL, this._minimunLength, this._lowerLimitDate.ToShortDateString(), this._upperLimitDate.ToShortDateString());

                // Recalls are filtered on due date. The appointment is left-joined, so recalls
                // without a linked appointment come back with null appointment columns.
                string recallsSQL = string.Format("SELECT RecallId, recallpending.patid, cast ( ( case when ( mod ( admin.patient.privacyflags,2 ) = 1 ) then 1 else 0 end ) as bit ) as hasphoneprivacy, recallpending.apptid, duedate, provtype, patguid, pager AS mobilephone, lastname, firstname, mi, prefname, appt.provid,  appt.apptlen, appt.apptdate, appt.appttype FROM admin.recallpending LEFT JOIN admin.appt ON recallpending.apptid = appt.apptid, admin.patient WHERE recallpending.patid = patient.patid AND Duedate >= '{0}' AND Duedate <= '{1}' AND apptlen > {2} AND patient.status = 1", this._lowerLimitDate.ToShortDateString(), this._upperLimitDate.ToShortDateString(), this._minimunLength);

                // With no positive minimum, the length test is dropped entirely. A recall with no
                // linked appointment has a null apptlen, fails apptlen > n for any n, and would
                // otherwise be excluded.
                if (this._minimunLength <= 0)
                {
                    recallsSQL = string.Format("SELECT RecallId, recallpending.patid, cast ( ( case when ( mod ( admin.patient.privacyflags,2 ) = 1 ) then 1 else 0 end ) as bit ) as hasphoneprivacy, recallpending.apptid, duedate, provtype, patguid, pager AS mobilephone, lastname, firstname, mi, prefname, appt.provid,  appt.apptlen, appt.apptdate, appt.appttype FROM admin.recallpending LEFT JOIN admin.appt ON recallpending.apptid = appt.apptid, admin.patient WHERE recallpending.patid = patient.patid AND Duedate >= '{0}' AND Duedate <= '{1}' AND patient.status = 1", this._lowerLimitDate.ToShortDateString(), this._upperLimitDate.ToShortDateString());
                }

                // Query base for appointments from the appointment list view. ifnull turns a
                // missing patid into 0, and that 0 is what the three outer queries below filter
                // on.
                string BaseMissingPatientApptSQL = "SELECT ifnull(patid,0) as patientid, patname as newpatname, apptdate, apptreason, apptlen, provid, TimeHr, TimeMin, phone, email, apptid, fullnotes.notetext as apptNote, IsNewPatient FROM admin.v_apptlist v "
                                                    + " LEFT JOIN admin.fullnotes ON apptid = fullnotes.noteid and fullnotes.notetype = 2 ";

                // Each missing-patient query wraps the view query and keeps only patientID 0. A
                // provider clause appended later attaches to this outer WHERE.
                string missingBrokenApptSQL = string.Format("SELECT * FROM ({0} WHERE v.apptdate IS NOT NULL AND v.apptdate >= '{1}' AND v.apptdate <= '{2}' AND isBroken=1 AND apptlen > {3}) temp WHERE temp.patientID = 0 ",
                    BaseMissingPatientApptSQL, this._lowerLimitDate.ToShortDateString(), this._upperLimitDate.ToShortDateString(), this._minimunLength);

                // In the view, ASAP is schedule = 2, and both date bounds test apptdate only.
                string missingASAPApptSQL = string.Format("SELECT * FROM ({0} WHERE v.schedule = 2 AND v.apptlen > {1} AND  (v.apptdate is not null AND v.apptdate >= '{2}') AND (v.apptdate is not null AND v.apptdate <= '{3}') ) temp WHERE temp.patientID = 0 ",
                    BaseMissingPatientApptSQL, this._minimunLength, this._lowerLimitDate.ToShortDateString(), this._upperLimitDate.ToShortDateString());

                // Pinboard rows in the view are onPinboard = 1, with the same apptdate-only range.
                string missingPinBoardApptSQL = string.Format("SELECT * FROM ({0} WHERE onPinboard=1  AND apptlen > {1} AND (v.apptdate is not null AND v.Apptdate >= '{2}') AND (v.Apptdate is not null AND v.apptdate <= '{3}') ) temp WHERE temp.patientID = 0  ",
                    BaseMissingPatientApptSQL, this._minimunLength, this._lowerLimitDate.ToShortDateString(), this._upperLimitDate.ToShortDateString());

                            // Adds a provider clause to all eight queries when specific providers
                            // are chosen. Otherwise every provider is included.
                            if (!string.IsNullOrEmpty(this._provIds) && this._provIds != "<ALL>") //specific providers selected
                            {
                                // Entries are not trimmed, so "A1, B2" yields " B2" with a leading
                                // space as its second id.
                                string[] provs = this._provIds.Split(',');
                                if (provs.Length == 1)
                                {
                                    // Doubling single quotes keeps an id inside its SQL string
                                    // literal.
                                    string safeProvId = this._provIds.Replace("'", "''");
                                    brokenApptSQL += " AND provid = '" + safeProvId + "'";
                                    asapApptSQL += " AND provid = '" + safeProvId + "'";
                                    pinboardApptSQL += " AND provid = '" + safeProvId + "'";
                                    // Recalls test appt.provid because the provider comes from the
                                    // joined appointment. A recall with no linked appointment
                                    // fails this test.
                                    recallsSQL += " AND appt.provid ='" + safeProvId + "'";
                                    missingBrokenApptSQL += " AND provid = '" + safeProvId + "'";
                                    missingASAPApptSQL += " AND provid = '" + safeProvId + "'";
                                    missingPinBoardApptSQL += " AND provid = '" + safeProvId + "'";
                                    willCallApptSQL += " AND provid = '" + safeProvId + "'";
                                }
                                else
                                {
                                    // Builds a quoted IN list, so "A1,B2" becomes 'A1','B2'.
                                    StringBuilder sb = new StringBuilder();
                                    foreach (string provid in provs)
                                    {
                                        if (sb.Length > 0)
                                            sb.Append(",");
                                        sb.Append("'" + provid.Replace("'", "''") + "'");
                                    }
                                    string provString = sb.ToString();
                                    brokenApptSQL += " AND provid in (" + provString + ")";
                                    asapApptSQL += " AND provid in (" + provString + ")";
                                    pinboardApptSQL += " AND provid in (" + provString + ")";
                                    recallsSQL += " AND appt.provid in (" + provString + ")";
                                    missingBrokenApptSQL += " AND provid in (" + provString + ")";
                                    missingASAPApptSQL += " AND provid in (" + provString + ")";
                                    missingPinBoardApptSQL += " AND provid in (" + provString + ")";
                                    willCallApptSQL += " AND provid in (" + provString + ")";
                                }
                            }

                            // All chosen queries share one connection, which is disposed when this
                            // block ends.
                            using (Connection conn = new Manager().CreateConnection())
                            {
                                    // Each type runs when the types string contains "<ALL>" or
                                    // that type's name. Otherwise its lists are cleared, so rows
                                    // from an earlier load do not reappear.
                                    if (this._apptTypes != null && (this._apptTypes.Contains("<ALL>") || this._apptTypes.Contains("Broken")))
                                    {

                                        // The query result replaces the list object rather than
                                        // filling it, so a later Clear acts on the last query's
                                        // list.
                                        brokenAppointments = conn.ExecuteSQLQuerySelect<FillAppointmentListApptRecordBase>(brokenApptSQL);
                                        brokenNewPatAppointments = conn.ExecuteSQLQuerySelect<FillAppointmentListApptRecordBase>(missingBrokenApptSQL);

                                    }
                                    else
                                    {
                                        brokenAppointments.Clear();
                                        brokenNewPatAppointments.Clear();
                                    }

                                    if (this._apptTypes != null && (this._apptTypes.Contains("<ALL>") || this._apptTypes.Contains("Will Call")))
                                    {

                                        willcallAppointments = conn.ExecuteSQLQuerySelect<FillAppointmentListApptRecordBase>(willCallApptSQL);

                                    }
                                    else
                                    {
                                        willcallAppointments.Clear();

                                    }

                                    if (this._apptTypes != null && (this._apptTypes.Contains("<ALL>") || this._apptTypes.Contains("ASAP")))
                                    {
                                        ASAPAppointments = conn.ExecuteSQLQuerySelect<FillAppointmentListApptRecordBase>(asapApptSQL);
                                        ASAPNewPatAppointments = conn.ExecuteSQLQuerySelect<FillAppointmentListApptRecordBase>(missingASAPApptSQL);


                                    }
                                    else
                                    {
                                        ASAPAppointments.Clear();
                                        ASAPNewPatAppointments.Clear();
                                    }

                                    if (this._apptTypes != null && (this._apptTypes.Contains("<ALL>") || this._apptTypes.Contains("Pinboard")))
                                    {
                                        pinboardAppointments = conn.ExecuteSQLQuerySelect<FillAppointmentListApptRecordBase>(pinboardApptSQL);
                                        pinboardNewPatAppointments = conn.ExecuteSQLQuerySelect<FillAppointmentListApptRecordBase>(missingPinBoardApptSQL);


                                    }
                                    else
                                    {
                                        pinboardAppointments.Clear();
                                        pinboardNewPatAppointments.Clear();
                                    }

                                    // "CC" in the types string selects the pending-recall query.
                                    if (this._apptTypes != null && (this._apptTypes.Contains("<ALL>") || this._apptTypes.Contains("CC")))
                                    {

                                        patientRecalls = conn.ExecuteSQLQuerySelect<FillAppointmentListRecallPendingRecordBase>(recallsSQL);

                                    }
                                    else
                                    {
                                        patientRecalls.Clear();
                                    }
                                

                            }

                            // Records are added in this order: broken, will call, pinboard, ASAP,
                            // then the new-patient broken, pinboard and ASAP rows, then recalls.
                            // This is the order shown until a sort is applied.
                            List<FillAppointmentListRecord> objList = new List<FillAppointmentListRecord>();
                            // Known-patient appointment rows have no recall id and a MinValue CC
                            // due date, which renders blank. The mobile number comes from
                            // MobilePhonePrivacy, and home phone is left empty.
                            foreach (var appt in brokenAppointments)
                            {
                                FillAppointmentListRecord record = new FillAppointmentListRecord();
                                record.GetPatientId = appt.PatientId;
                                record.GetAppointmentId = appt.AppointmentId;
                                record.GetRecallPendingId = 0;
                                record.GetApptDate = appt.ApptDate;
                                record.GetApptDescription = appt.AppointReason;
                                record.GetApptLength = appt.ApptLen;
                                record.GetApptType = appt.ApptType;
                                record.GetFullProvider = appt.ProviderId;
                                record.GetCcDueDateStr = "";
                                record.GetCcDueDate = DateTime.MinValue;
                                record.GetPatientGuidId = appt.GuidId;
                                record.GetMobilePhone = appt.MobilePhonePrivacy;
                                record.GetPatName = appt.PatName;
                                record.GetPatPreferredName = appt.PreferredName;
                                record.GetAppointmentNote = appt.AppointmentNote;
                                record.GetHomePhone = string.Empty;
                                record.GetFillListType = EFillAppointmentType.Broken;
                                objList.Add(record);
                            }

                            // Same mapping as broken rows, tagged WillCall.
                            foreach (var appt in willcallAppointments)
                            {
                                FillAppointmentListRecord record = new FillAppointmentListRecord();
                                record.GetPatientId = appt.PatientId;
                                record.GetAppointmentId = appt.AppointmentId;
                                record.GetRecallPendingId = 0;
                                record.GetApptDate = appt.ApptDate;
                                record.GetApptDescription = appt.AppointReason;
                                record.GetApptLength = appt.ApptLen;
                                record.GetApptType = appt.ApptType;
                                record.GetFullProvider = appt.ProviderId;
                                record.GetCcDueDateStr = "";
                                record.GetCcDueDate = DateTime.MinValue;
                                record.GetPatientGuidId = appt.GuidId;
                                record.GetMobilePhone = appt.MobilePhonePrivacy;
                                record.GetPatName = appt.PatName;
                                record.GetPatPreferredName = appt.PreferredName;
                                record.GetAppointmentNote = appt.AppointmentNote;
                                record.GetHomePhone = string.Empty;
                                record.GetFillListType = EFillAppointmentType.WillCall;
                                objList.Add(record);
                            }
                            // Same mapping, tagged Pinboard.
                            foreach (var appt in pinboardAppointments)
                            {
                                FillAppointmentListRecord record = new FillAppointmentListRecord();
                                record.GetPatientId = appt.PatientId;
                                record.GetAppointmentId = appt.AppointmentId;
                                record.GetRecallPendingId = 0;
                                record.GetApptDate = appt.ApptDate;
                                record.GetApptDescription = appt.AppointReason;
                                record.GetApptLength = appt.ApptLen;
                                record.GetApptType = appt.ApptType;
                                record.GetFullProvider = appt.ProviderId;
                                record.GetCcDueDateStr = "";
                                record.GetCcDueDate = DateTime.MinValue;
                                record.GetPatientGuidId = appt.GuidId;
                                record.GetMobilePhone = appt.MobilePhonePrivacy;
                                record.GetPatName = appt.PatName;
                                record.GetPatPreferredName = appt.PreferredName;
                                record.GetAppointmentNote = appt.AppointmentNote;
                                record.GetHomePhone = string.Empty;
                                record.GetFillListType = EFillAppointmentType.Pinboard;
                                objList.Add(record);
                            }

                            // Same mapping, tagged ASAP.
                            foreach (var appt in ASAPAppointments)
                            {
                                FillAppointmentListRecord record = new FillAppointmentListRecord();
                                record.GetPatientId = appt.PatientId;
                                record.GetAppointmentId = appt.AppointmentId;
                                record.GetRecallPendingId = 0;
                                record.GetApptDate = appt.ApptDate;
                                record.GetApptDescription = appt.AppointReason;
                                record.GetApptLength = appt.ApptLen;
                                record.GetApptType = appt.ApptType;
                                record.GetFullProvider = appt.ProviderId;
                                record.GetCcDueDateStr = "";
                                record.GetCcDueDate = DateTime.MinValue;
                                record.GetPatientGuidId = appt.GuidId;
                                record.GetMobilePhone = appt.MobilePhonePrivacy;
                                record.GetPatName = appt.PatName;
                                record.GetPatPreferredName = appt.PreferredName;
                                record.GetAppointmentNote = appt.AppointmentNote;
                                record.GetHomePhone = string.Empty;
                                record.GetFillListType = EFillAppointmentType.ASAP;
                                objList.Add(record);
                            }

                            // Rows from the appointment list view always get patient id 0. Send
                            // and Text Setup use that id to route them to the new-patient list by
                            // appointment id.
                            foreach (var appt in brokenNewPatAppointments)
                            {
                                FillAppointmentListRecord record = new FillAppointmentListRecord();
                                record.GetPatientId = 0;
                                record.GetAppointmentId = appt.AppointmentId;
                                record.GetRecallPendingId = 0;
                                record.GetApptDate = appt.ApptDate;
                                record.GetApptDescription = appt.AppointReason;
                                record.GetApptLength = appt.ApptLen;
                                record.GetApptType = appt.ApptType;
                                record.GetFullProvider = appt.ProviderId;
                                record.GetCcDueDateStr = string.Empty;
                                record.GetCcDueDate = DateTime.MinValue;

                                record.GetAppointmentNote = appt.AppointmentNote;
                                // Selects the name, guid and phone source from the row's own
                                // patient id. The query only returns rows whose patient id came
                                // back as 0.
                                if (appt.PatientId == 0)
                                {
                                    record.GetPatientGuidId = string.Empty;
                                    // For these rows the phone comes from GetMobilePhoneForNewPat,
                                    // and the home phone is kept for the texting data.
                                    record.GetMobilePhone = appt.GetMobilePhoneForNewPat();
                                    record.GetPatName = appt.NewPatName;
                                    record.GetPatPreferredName = string.Empty;
                                    record.GetHomePhone = appt.HomePhone;
                                }
                                else
                                {
                                    record.GetPatientGuidId = appt.GuidId;
                                    record.GetMobilePhone = appt.MobilePhone;
                                    record.GetPatName = appt.PatName;
                                    record.GetPatPreferredName = appt.PreferredName;
                                    record.GetHomePhone = appt.HomePhone;
                                }

                                record.GetFillListType = EFillAppointmentType.Broken;
                                objList.Add(record);
                            }

                            // New-patient pinboard rows always use the new-patient name and phone
                            // and an empty guid.
                            foreach (FillAppointmentListApptRecordBase appt in pinboardNewPatAppointments)
                            {
                                FillAppointmentListRecord record = new FillAppointmentListRecord();
                                record.GetPatientId = 0;
                                record.GetAppointmentId = appt.AppointmentId;
                                record.GetRecallPendingId = 0;
                                record.GetApptDate = appt.ApptDate;
                                record.GetApptDescription = appt.AppointReason;
                                record.GetApptLength = appt.ApptLen;
                                record.GetApptType = appt.ApptType;
                                record.GetFullProvider = appt.ProviderId;
                                record.GetCcDueDateStr = string.Empty;
                                record.GetCcDueDate = DateTime.MinValue;
                                record.GetPatientGuidId = string.Empty;
                                record.GetPatName = appt.NewPatName;
                                record.GetMobilePhone = appt.GetMobilePhoneForNewPat();
                                record.GetPatPreferredName = string.Empty;
                                record.GetAppointmentNote = appt.AppointmentNote;
                                record.GetHomePhone = appt.HomePhone;
                                record.GetFillListType = EFillAppointmentType.Pinboard;
                                objList.Add(record);
                            }

                            // New-patient ASAP rows use the same mapping, tagged ASAP.
                            foreach (var appt in ASAPNewPatAppointments)
                            {
                                FillAppointmentListRecord record = new FillAppointmentListRecord();
                                record.GetPatientId = 0;
                                record.GetAppointmentId = appt.AppointmentId;
                                record.GetRecallPendingId = 0;
                                record.GetApptDate = appt.ApptDate;
                                record.GetApptDescription = appt.AppointReason;
                                record.GetApptLength = appt.ApptLen;
                                record.GetApptType = appt.ApptType;
                                record.GetFullProvider = appt.ProviderId;
                                record.GetCcDueDateStr = string.Empty;
                                record.GetCcDueDate = DateTime.MinValue;
                                record.GetPatientGuidId = string.Empty;
                                record.GetMobilePhone = appt.GetMobilePhoneForNewPat();
                                record.GetPatName = appt.NewPatName;
                                record.GetPatPreferredName = string.Empty;
                                record.GetAppointmentNote = appt.AppointmentNote;
                                record.GetHomePhone = appt.HomePhone;
                                record.GetFillListType = EFillAppointmentType.ASAP;
                                objList.Add(record);
                            }

                            // Recall rows carry their recall id and due date. They have no
                            // appointment note and no home phone set here.
                            foreach (var recall in patientRecalls)
                            {
                                FillAppointmentListRecord record = new FillAppointmentListRecord();
                                // A recall whose type lookup comes back blank shows one warning
                                // box and is left out of the list, so several bad recalls mean
                                // several boxes during a single load.
                                string recallType = record.LoadRecallType(recall.RecallPendingId);
                                if (string.IsNullOrWhiteSpace(recallType))
                                {
                                    MessageBox.Show("An error has occured.  An invalid recall type has been detected for patient: " + recall.PatName, "Pelnero Dental", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    continue;
                                }

                                record.GetPatientId = recall.PatientId;
                                record.GetAppointmentId = recall.AppointmentId;
                                record.GetRecallPendingId = recall.RecallPendingId;
                                // The appointment date comes from the left-joined appointment.
                                record.GetApptDate = recall.ApptDate; 
                                record.GetApptDescription = recallType;
                                record.GetApptLength = recall.ApptLen;
                                record.GetApptType = recall.ApptType;
                                record.GetFullProvider = recall.ProviderId;
                                // Keeps a fixed month/day/year text copy of the due date beside
                                // the DateTime used for display and grouping.
                                record.GetCcDueDateStr = recall.CcDueDate.ToString("MM/dd/yyyy");
                                record.GetCcDueDate = recall.CcDueDate;
                                record.GetPatientGuidId = recall.GuidId;
                                record.GetMobilePhone = recall.MobilePhonePrivacy;
                                record.GetPatName = recall.PatName;
                                record.GetPatPreferredName = recall.PreferredName;
                                record.GetFillListType = EFillAppointmentType.CC;
                                objList.Add(record);
                            }

                            // Replaces every row in the list control with the newly built records.
                            BlastAsapListWelvavelCtrl.SetObjects(objList);
                            BlastAsapListWelvavelCtrl.SelectedIndex = 0;
                            sw.Stop();
                            log.Info("PopulateObjectListView - End Time: " + DateTime.Now.ToLongTimeString());
                            log.Info("Elapsed=" + sw.Elapsed.ToString());

                            // Enables Send when there are rows. The selection handler later sets
                            // it from whether anything is selected.
                            sendButton.Enabled = BlastAsapListWelvavelCtrl.GetItemCount() > 0;
        }
        catch (Exception ex)
        {
            log.Error("Error in PopulateObjectListView(): " + ex.Message);
        }
    }



    /// <summary>
    /// Without saved settings, the columns are rebuilt at form load. The list control's own Load
    /// handler repeats the same step.
    /// </summary>
    private void BlastAsapMainView_Load(object sender, EventArgs e)
        {
            if (!this.settingsApplied)
            {
                BlastAsapListWelvavelCtrl.RebuildColumns();
            }
        }

        /// <summary>
        /// Opens the text setup dialog for the selected rows, using the same recipient split and
        /// 40-recipient limit as Send but no send permission check. Exceptions are shown in a
        /// message box and written to the console.
        /// </summary>
        private void TextSetup()
        {
            try
            {
                List<TextPatientData> patientList = new List<TextPatientData>();
                List<TextNewPatientData> newPatientList = new List<TextNewPatientData>();

                foreach (FillAppointmentListRecord record in BlastAsapListWelvavelCtrl.SelectedObjects)
                {
                    // A non-zero patient id means a known patient, identified by guid. Otherwise
                    // the appointment id, name and both phones are passed.
                    if (record.GetPatientId != 0)
                    {
                        patientList.Add(new TextPatientData(record.GetPatientGuidId, record.GetPatName));
                    }
                    else
                    {
                        newPatientList.Add(new TextNewPatientData(record.GetAppointmentId, record.GetPatName, record.GetMobilePhone, record.GetHomePhone));
                    }
                }

                // The limit counts distinct patient guids, not rows. Every new-patient row has an
                // empty guid, so all of them together count as one recipient. For example, three
                // known-patient rows with two guids plus two new-patient rows count as 3.
                if (!ValidateNumberOfRecipients(CountDistinctSelectedPatients()))
                {
                    // Besides the message box from the check, an error icon is left beside this
                    // button until a later successful check clears it.
                    errorProvider1.SetError(textSetupButton, "A maximum of 40 recipients may be selected at one time.");

                    return;
                }

                // Modal, so the main list cannot change until the dialog closes.
                TextSetupView textSendView = new TextSetupView(new TextSetupViewModel(patientList, newPatientList));
                textSendView.ShowDialog();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Exception" + ex.ToString());
                System.Console.WriteLine(System.DateTime.Now.ToShortTimeString() + "Exception" + ex.ToString());
            }

        }
 
        /// <summary>
        /// Reloads with the current filters and reapplies the default sort, so any sort the user
        /// chose is replaced.
        /// </summary>
        private void RefreshList()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            PopulateObjectListView();
            SetDefaultSortOrder();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Shared click handler for the toolbar buttons. It dispatches on the clicked item's Text,
        /// so renaming an item's text changes which action runs.
        /// </summary>
        private void HandleToolbarItem_Click(object sender, EventArgs e)
        {
            string itemText = String.Empty;

            //Clicked from:  Menu Strip or Visual Button
            if (sender is ToolStripMenuItem)
            {
                itemText = (sender as ToolStripMenuItem).Text;
            }
            else if (sender is ToolStripButton)
            {
                itemText = (sender as ToolStripButton).Text;
            }
            // Select All also arrives here, but its text matches no case. Its work happens in
            // selectAllTBar_CheckedChanged.
            HandleToolbarItemClick(itemText);
        }

        private void HandleToolbarItemClick(String itemName)
        {
            // Removes '&' mnemonic markers so menu items and buttons with the same caption match
            // the same case.
            String name = itemName.Replace("&", String.Empty);
            DateTime startTime = DateTime.Now;
            log.Info("Start " + itemName + ":" + startTime.ToLongTimeString());
            // The case strings must match the toolbar texts exactly, including case. An unmatched
            // name only logs timings.
            switch (name)
            {
                case "Fill Appointment List Setup":
                    FillAppointmentSetup();           
                    break;
                case "Restore default Sort":
                    SetDefaultSortOrder();
                    break;
            }
            DateTime endTime = DateTime.Now;
            log.Info("End " + itemName + ":" + endTime.ToLongTimeString());
            TimeSpan diff = endTime.Subtract(startTime);
            log.Info("Time Diff: " + diff.TotalSeconds.ToString());

        }

        /// <summary>
        /// Needs the send-text right and does nothing without it. The selection is split into known
        /// and new patients the same way as TextSetup before the confirm dialog opens.
        /// </summary>
        private void sendButton_Click(object sender, EventArgs e)
        {

            if (Password.CheckRights(Rallato.Common.Security.EPermission.FillApptSendText))
            {
                List<TextPatientData> patientList = new List<TextPatientData>();
                List<TextNewPatientData> newPatientList = new List<TextNewPatientData>();

                foreach (FillAppointmentListRecord record in BlastAsapListWelvavelCtrl.SelectedObjects)
                {
                    if (record.GetPatientId != 0)
                    {
                        patientList.Add(new TextPatientData(record.GetPatientGuidId, record.GetPatName));
                    }
                    else
                    {
                        newPatientList.Add(new TextNewPatientData(record.GetAppointmentId, record.GetPatName, record.GetMobilePhone, record.GetHomePhone));
                    }
                }

                // Applies the same 40 distinct-guid limit as TextSetup and marks this button with
                // the error icon when it is exceeded.
                if (!ValidateNumberOfRecipients(CountDistinctSelectedPatients()))
                {
                    errorProvider1.SetError(sendButton, "A maximum of 40 recipients may be selected at one time.");

                    return;
                }

                TextSetupViewModel model = new TextSetupViewModel(patientList, newPatientList);
                // When the model's check on the text fails, no confirm dialog is shown.
                if (model.ValidateText() == false)
                    return;




                VerifySendTextView sendView = new VerifySendTextView(model);
                sendView.ShowDialog();
            }
  
        }

        /// <summary>
        /// Allows up to 40 recipients, so 40 passes and 41 fails. A pass clears every error icon on
        /// the form, removing any left by an earlier failure on either button.
        /// </summary>
        private bool ValidateNumberOfRecipients(int patcount)
        {

            if (patcount > 40)
            {
                DialogResult errorMsg = MessageBox.Show("A maximum of 40 recipients may be selected at one time."
                    , "Pelnero Dental", MessageBoxButtons.OK);

                return false;
            }

            errorProvider1.Clear();

            return true;
        }




        /// <summary>
        /// Opens the text setup dialog for the current selection.
        /// </summary>
        private void textSetupButton_Click(object sender, EventArgs e)
        {
            TextSetup();
        }
        /// <summary>
        /// Shows the setup dialog on the shared view model. Only an OK result copies the new
        /// filters into the fields and reloads.
        /// </summary>
        private void FillAppointmentSetup()
        {
            BlastAsapListSetupView setupView = new BlastAsapListSetupView(this.setupViewModel);

            if (setupView.ShowDialog() == DialogResult.OK)
            {
                _upperLimitDate = this.setupViewModel.ToDate;
                _lowerLimitDate = this.setupViewModel.FromDate; ;
                _apptTypes = this.setupViewModel.ApptTypes;
                _provIds = this.setupViewModel.ProvIDs;
                _minimunLength = this.setupViewModel.MinimumLengthNum;

                RefreshList();
            }



        }

        #endregion

        /// <summary>
        /// The designer sets this button as the form's AcceptButton, so pressing Enter also closes
        /// the window.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Keeps the select-all button, status text and Send button in line with the current
        /// selection.
        /// </summary>
        private void BlastAsapListWelvavelCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
            // Unhooked so that setting Checked below does not run the select-all handler, which
            // would select everything or reset the selection. It is rehooked at the end.
            selectAllTBar.CheckedChanged -= new System.EventHandler(selectAllTBar_CheckedChanged);


                    selectAllTBar.Enabled = BlastAsapListWelvavelCtrl.GetItemCount() > 0;

                    // The toggle shows as checked only when a non-empty list is fully selected,
                    // and its image switches to match.
                    if (BlastAsapListWelvavelCtrl.SelectedObjects.Count > 0 && BlastAsapListWelvavelCtrl.SelectedObjects.Count == BlastAsapListWelvavelCtrl.GetItemCount())
                    {
                        selectAllTBar.Checked = true;
                        selectAllTBar.Image = BlastASAP.Core.Properties.Resources.RALLATO_all_selected_32;

                    }
                    else
                    {
                        selectAllTBar.Checked = false;
                        selectAllTBar.Image = BlastASAP.Core.Properties.Resources.RALLATO_all_selected_Dis_32;
                    }

                    // For 12 rows with 3 selected from 2 guids, this builds "12 items -3 items
                    // selected representing 2 recipients". With nothing selected it stays "12
                    // items -".
                    StringBuilder status = new StringBuilder(string.Empty);
                    status.Append(BlastAsapListWelvavelCtrl.GetItemCount().ToString() + " items -");
                    if (BlastAsapListWelvavelCtrl.SelectedObjects.Count > 0)
                    {
                        if (BlastAsapListWelvavelCtrl.SelectedObjects.Count > 1)
                        {
                            status.Append(BlastAsapListWelvavelCtrl.SelectedObjects.Count.ToString() + " items selected ");
                        } else
                        {
                            status.Append(BlastAsapListWelvavelCtrl.SelectedObjects.Count.ToString() + " item selected ");
                        }

                        Int32 patCount = CountDistinctSelectedPatients();

                        status.Append("representing " + CountDistinctSelectedPatients().ToString() + " recipient");
                        if (patCount > 1)
                        {
                            status.Append("s");
                        }

                        // Red text marks a selection over the 40-recipient limit that Send and
                        // Text Setup enforce.
                        if (CountDistinctSelectedPatients() > 40)
                        {
                            StatusLbl.ForeColor = Color.Red;
                        }
                        else
                        {
                            StatusLbl.ForeColor = Color.Black;
                        }

                    }

                    this.StatusLbl.Text = status.ToString();
    

                UpdateToolbarAndButtons();

                selectAllTBar.CheckedChanged += new System.EventHandler(selectAllTBar_CheckedChanged);

            }
            catch (Exception ex)
            {

                log.Error("Error in BlastAsapListWelvavelCtrl_SelectionChanged(): " + ex.Message);
            }


        }



        /// <summary>
        /// Counts selected rows by distinct patient guid. A non-record item in the selection makes
        /// the cast throw, and the count is then logged as an error and returned as 0.
        /// </summary>
        private Int32 CountDistinctSelectedPatients()
        {
            try
            {
                List<FillAppointmentListRecord> fillAppointmentListRecords = new List<FillAppointmentListRecord>();
                foreach (object item in BlastAsapListWelvavelCtrl.SelectedObjects)
                {
                    fillAppointmentListRecords.Add((FillAppointmentListRecord)item);
                }

               // Each group is one guid, so the count equals the number of distinct guids, with
               // the empty guid of new-patient rows counting once.
               return  fillAppointmentListRecords
                   .GroupBy(test => test.GetPatientGuidId)
                   .Select(group => group.First())
                   .ToList().Count;
            }
            catch (Exception ex)
            {
                log.Error("Error in CountDistinctSelectedPatients(): " + ex.Message);
                return 0;
            }
        }



        /// <summary>
        /// Runs when the select-all toggle is checked or unchecked by the user, since the selection
        /// handler unhooks it during its own changes.
        /// </summary>
        private void selectAllTBar_CheckedChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (selectAllTBar.Checked == true)
            {
                DialogResult goSelectAll = DialogResult.Yes;
                // With more than 40 rows, the user is asked first because selecting everything can
                // be slow. Answering No leaves the selection as it was.
                if (BlastAsapListWelvavelCtrl.GetItemCount() > 40)
                {
                    goSelectAll = MessageBox.Show("Selecting all may take several minutes\n\n Do you wish to continue?", "Pelnero Dental Systems", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                }

                if (goSelectAll == DialogResult.Yes)
                {
                    BlastAsapListWelvavelCtrl.SuspendLayout();
                    BlastAsapListWelvavelCtrl.SelectAll();
                    BlastAsapListWelvavelCtrl.ResumeLayout();
                }
            }
            else
            {
                // Unchecking does not clear the selection. It selects only the first row.
                BlastAsapListWelvavelCtrl.SelectedIndex = 0; ;
            }
            Cursor.Current = Cursors.Default;
        }

        #region Save Layout

        /// <summary>
        /// Saves only the form's own information with the settings engine.
        /// </summary>
        public SettingsArray GetSaveSettings()
        {
            SettingsArray settings = new SettingsArray();
            settings.AddFormInfo(this,true,true);
            return settings;
        }

        /// <summary>
        /// Restores the form information saved by GetSaveSettings.
        /// </summary>
        public void ApplySavedSettings(SettingInfo info, SettingsArray settings)
        {
            settings.ApplyFormInfo(this);
        }


        #endregion
        /// <summary>
        /// Same column rebuild as the form's Load handler, run when the list control itself loads.
        /// </summary>
        private void BlastAsapListWelvavelCtrl_Load(object sender, EventArgs e)
        {
            if (!this.settingsApplied)
            {
                BlastAsapListWelvavelCtrl.RebuildColumns();
            }
        }

        /// <summary>
        /// Writes the user settings file and clears the static instance, so the next launch builds
        /// a new window.
        /// </summary>
        private void BlastAsapMainView_FormClosed(object sender, FormClosedEventArgs e)
        {
            SettingsEngine.GenerateSettingFile(this, CUSTFILENAME, ESettingFileType.User, "");
            blastMainView = null; ;
        }

        private void BlastAsapMainView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs before FormClosed, so the settings written there are taken with no column
            // filters applied.
            BlastAsapListWelvavelCtrl.ResetColumnFiltering();
        }


        #region Toolbar Button State Management
        /// <summary>
        /// Send is enabled exactly when at least one row is selected.
        /// </summary>
        private void UpdateToolbarAndButtons()
        {
            if (BlastAsapListWelvavelCtrl.SelectedObjects.Count > 0)
            {
                sendButton.Enabled = true;
            }
            else
            {
                sendButton.Enabled = false;
            }
        }

        #endregion

        /// <summary>
        /// Overriding the WndProc will enable multiple instances of the app to signal the primary instance when the user tries to start up another.
        /// This allows for bring the primary instance to the front
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Raises this window when the custom single-instance message arrives, then lets the
            // base class handle the message as usual.
            if (m.Msg == SingleInstance.WM_SHOWFIRSTINSTANCE)
            {
                ShowWindow();
            }

            base.WndProc(ref m);
        }
        /// <summary>
        /// Public ShowWindow method for use by other instances of the app
        /// </summary>
        public void ShowWindow()
        {
            // Restores a minimized window before the Win32 helper brings its handle to the front.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            Win32.ShowToFront(this.Handle);
        }


    }
}
