/*
 * Keeps an in-memory list of appointment rows for the current view theme and base date. It also
 * tracks the selection and the production totals, and runs appointment actions against the
 * database. Setting BaseDate or LastTheme calls LoadCachedData, which reloads statuses and their
 * colors right away and starts a BackgroundWorker. Worker_DoWork queries the rows, and
 * Worker_RunWorkerCompleted swaps them into the cache and publishes CacheLoadComplete through
 * Execute. Delete, break, status and pinboard actions run stored procedures inside one
 * transaction. Afterwards, most of them call LoadSpecificData, which re-queries only the affected
 * ids, replaces them in the cache, recomputes the total and publishes Changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.ApptBook.API;
using Rallato.ApptBook.API.HelperForms;
using Rallato.Common;
using Rallato.Common.Appointment;
using Rallato.Common.Broker;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.Patient;
using Rallato.Common.RecurringTasks;
using Rallato.Controls.Core.DataProviders;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.POAssist;
using Rallato.POAssist.Appointments;
using static Rallato.POAssist.RallatoSysCache;
using Rallato.PORep;
using Rallato.PORep.Misc;
using Rallato.PORep.Practice;
using Rallato.PORep.RecurringTask;
using Rallato.Shared.Forms;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Rallato.Shared.UIPOAssist;
using Rallato.ThemeEngine;
using Timer = System.Timers.Timer;

namespace Rallato.ApptList
{
    public class ApptListBroker : BaseIntegrationBroker
    {
        #region private member variables
        /// <summary>
        /// Replaced as a whole by Worker_RunWorkerCompleted, and edited in place by
        /// LoadSpecificData and DeleteAppointments.
        /// </summary>
        private List<ApptListPreviewRecord> _cachedAppointments;
        /// <summary>
        /// The single focused row. NewPatInfo, the id getters and the dialog launchers read it.
        /// </summary>
        private ApptListPreviewRecord _selectedAppointment;
        /// <summary>
        /// The multi-row selection. It becomes null after SetSelectedAppointments(null), which
        /// changes the path IsAScheduledAppointmentSelected takes.
        /// </summary>
        private List<ApptListPreviewRecord> _selectedAppointments;
        /// <summary>
        /// Holds the ids most recently passed to LoadSpecificData, exposed through
        /// GetPrevSelectedApptIdList.
        /// </summary>
        private List<int> _prevSelectedAppts;
        private ThemeManager _themeManager;
        private ApptTypeDataProvider _cachedTypes;
        /// <summary>
        /// Statuses in load order. GetStatusDescriptions, GetStatusID and LoadStatusColorList all
        /// walk this same order.
        /// </summary>
        private List<DefRsStatusRecord> _cachedStatuses;
        /// <summary>
        /// Parallel to _cachedStatuses: index i holds the color of status i. Both lists are rebuilt
        /// in LoadCachedData.
        /// </summary>
        private List<Color> _statusColorList;
        /// <summary>
        /// Sum of Amount over every cached row, recomputed from scratch after each full or partial
        /// load.
        /// </summary>
        private decimal _cachedProduction;
        /// <summary>
        /// Sum of Amount over the current selection. A full load resets it to zero.
        /// </summary>
        private decimal _cachedSelectedProduction;
        private NewPatientInfo _newPatientInfo;
        private Address _newPatientAddress;
        private DetailLogger _logger;
        /// <summary>
        /// Set by Timer_Elapsed when no pulse arrives within the interval, and cleared by
        /// CheckPulse.
        /// </summary>
        private bool TimedOut
        {
            get;
            set;
        }

        /// <summary>
        /// Watchdog for the purge task. Its interval comes from app settings.
        /// </summary>
        protected Timer _timer;
        private DateTime _baseDate;
        /// <summary>
        /// Default watchdog interval in milliseconds, as System.Timers.Timer expects: 300000 ms is
        /// five minutes.
        /// </summary>
        private const int PULSE_TIME_ELAPSED = 300000;
        /// <summary>
        /// Threshold for IsMaxNumberOfRecordsLoaded, also quoted in the tooltip text.
        /// </summary>
        private const int MAX_NUM_APPTS = 7000;

        #endregion

        #region properties

        public DateTime BaseDate
        {
            get
            {
                return _baseDate;
            }
            set
            {
                // Only the date part is compared, so moving the time within the same day does not
                // reload. Because _baseDate starts at DateTime.MinValue, the first assignment
                // always triggers a load.
                if (value.Date != BaseDate)
                {
                    _baseDate = value.Date;
                    LoadCachedData();
                }
            }
        }

        public IntPtr WelvavelControlHandle { get; set; }

        public NewPatientInfo NewPatInfo
        {
            get
            {
                // Returns null when the appointment belongs to an existing patient. Otherwise it
                // builds a fresh address and info object on every read, from the appointment's
                // stored new-patient data.
                if (_selectedAppointment.HasPatientRecord)
                {
                    return null;
                }
                _newPatientAddress = new Address(_selectedAppointment.Newpataddrid);
                _newPatientInfo = new NewPatientInfo(_selectedAppointment.NewApptPatient_Name,
                                                    _newPatientAddress.Street,
                                                    _newPatientAddress.Street2,
                                                    _newPatientAddress.City,
                                                    _newPatientAddress.State,
                                                    _newPatientAddress.Zip,
                                                    _selectedAppointment.Phone,
                                                    _selectedAppointment.GetMobilePhone,
                                                    _selectedAppointment.DisplayEmail);

                return _newPatientInfo;
            }
        }

        public DateTime ServerDate
        {
            get
            {
                // Asks the connection for server time on every read rather than caching it.
                return Connection.GetTheServerTime();
            }
        }

        /// <summary>
        /// Starts as an idle worker, so the first LoadCachedData skips the cancel branch.
        /// </summary>
        private BackgroundWorker _lastWorker = new BackgroundWorker();
        #endregion

        #region constructor
        public ApptListBroker()
        {
            _cachedTypes = new ApptTypeDataProvider();
            _selectedAppointments = new List<ApptListPreviewRecord>();
            _prevSelectedAppts = new List<int>();
            _newPatientAddress = new Address();

            // Must come before setting BaseDate, because that setter starts a load that reads the
            // last theme.
            InitThemeManager();

            // Starts the first background load.
            BaseDate = DateTime.Today;

            TimedOut = false;
            _timer = new Timer();
            // A missing setting falls back to PULSE_TIME_ELAPSED.
            _timer.Interval = RegFuncs.GetAppSettingsInt("RTASKS", "TIMEOUT", PULSE_TIME_ELAPSED);
            _timer.Elapsed += Timer_Elapsed;
        }
        #endregion

        #region methods

        public void InitThemeManager()
        {
            _themeManager = ApptViewSetupForm.GetNewThemeManager();
        }

        public Common.Appointment.IApptListViewRecord GetSelectedAppointment()
        {
            return _selectedAppointment;
        }

        public void SetSelectedAppointment(object appt)
        {
            // A null value is accepted and leaves _cachedSelectedProduction unchanged. Any other
            // non-ApptListPreviewRecord object throws on the cast.
            _selectedAppointment = (ApptListPreviewRecord)appt;
            if (_selectedAppointment != null)
            {
                _cachedSelectedProduction = _selectedAppointment.Amount;
            }

        }
        private DateTime GetFromDate()
        {
            // The theme computes the range relative to BaseDate, so changing BaseDate shifts the
            // range.
            return ((ApptViewSetupTheme)_themeManager.GetLastTheme()).GetFromDate(BaseDate);
        }

        private DateTime GetToDate()
        {
            return ((ApptViewSetupTheme)_themeManager.GetLastTheme()).GetToDate(BaseDate);
        }

        public string GetViewingText()
        {
            var lastTheme = (ApptViewSetupTheme)_themeManager.GetLastTheme();

            // The All option shows no dates, and On shows only BaseDate. Every other option shows
            // the theme's from and to range around BaseDate.
            if (lastTheme.DateOption == EDateOption.All)
            {
                return "Viewing: All";
            }
            if (lastTheme.DateOption == EDateOption.On)
            {
                return "Viewing: " + BaseDate.ToShortDateString();
            }

            return "Viewing: " + GetFromDate().ToShortDateString() + " - " + GetToDate().ToShortDateString();

        }

        public bool UseViewProduction()
        {
            return ((ApptViewSetupTheme)_themeManager.GetLastTheme()).ViewProductionAmounts;
        }

        public bool IsAllDateTheme()
        {
            return ((ApptViewSetupTheme)_themeManager.GetLastTheme()).DateOption == EDateOption.All;
        }

        public int GetApptCacheCount()
        {
            if (_cachedAppointments != null)
            {
                return _cachedAppointments.Count;
            }
            return 0;
        }

        public string GetMaxNumberRecordsToolTip()
        {
            return MAX_NUM_APPTS.ToString() + " Records have been loaded that meet the search filters in the view.  There may be additional records that meet the search filters but that are not displayed.";
        }

        public bool IsMaxNumberOfRecordsLoaded()
        {
            var result = false;

            // The comparison is >=, so a cache of exactly 7000 rows already counts as the limit
            // reached.
            if (_cachedAppointments != null && _cachedAppointments.Count >= MAX_NUM_APPTS)
            {
                result = true;
            }

            return result;
        }

        public int GetSelectedPatientID()
        {
            // An archived patient is reported as 0, the same as no selection, so callers like
            // SendEmailToPatient do nothing for them.
            if (_selectedAppointment != null && !_selectedAppointment.IsPatientArchived)
            {
                return _selectedAppointment.PatientId;
            }
            return 0;
        }

        public int GetSelectedAppointmentID()
        {
            if (_selectedAppointment != null)
            {
                return _selectedAppointment.AppointId;
            }
            return 0;
        }

        public List<ApptListPreviewRecord> GetSelectedAppointments()
        {
            return _selectedAppointments;
        }

        public bool IsAScheduledAppointmentSelected()
        {
            // A non-null list takes priority even when empty, and then the answer is false. The
            // single selection is only checked when the list is null.
            if (_selectedAppointments != null)
            {
                return _selectedAppointments.Any(appointment => appointment.ApptSchDate > DateTime.MinValue);
            }
            else if ((_selectedAppointment != null && _selectedAppointment.GetApptSchDate != DateTime.MinValue))
            {
                return true;
            }

            return false;
        }

        //set list of selected appointments
        public void SetSelectedAppointments(List<object> appts)
        {
            // Null is stored as null rather than as an empty list, which sends
            // IsAScheduledAppointmentSelected to its single-selection branch.
            if (appts == null)
            {
                _selectedAppointments = null;
                return;
            }

            _selectedAppointments = new List<ApptListPreviewRecord>();
            _selectedAppointments.Clear();

            // Recomputed from the new items. For example, amounts 100 and 50.25 give 150.25. Each
            // item is cast, so a non-ApptListPreviewRecord entry throws.
            _cachedSelectedProduction = 0;
            foreach (ApptListPreviewRecord item in appts)
            {
                _selectedAppointments.Add(item);
                _cachedSelectedProduction += item.Amount;
            }
        }

        public List<int> GetPrevSelectedApptIdList()
        {
            return _prevSelectedAppts;
        }

        public decimal GetTotalProduction()
        {
            return _cachedProduction;
        }

        public decimal GetSelectedProduction()
        {
            return _cachedSelectedProduction;
        }


        public ThemeManager ThemeMan
        {
            get
            {
                return _themeManager;
            }
        }

        public void AddNewAppointment(int patientId = 0)
        {
            var newAppointmentID = 0;
            // A result of 1 means an appointment was added. Its id comes back through the ref
            // argument, and only that row is then loaded into the cache.
            var result = Appt_PInvoker.Launch_AddNewAppointment_Dlg(ref newAppointmentID, patientId);
            if (result == 1)
            {
                LoadSpecificData(new List<int>() { newAppointmentID });
            }
        }

        public int ViewOtherAppointments(int patientId)
        {
            return Appt_PInvoker.Launch_ViewOtherAppointments_Dlg(patientId);
        }

        public List<string> GetStatusDescriptions()
        {
            var result = new List<string>();
            // The order matches GetStatusColorList and GetStatusID, so a list index maps a
            // description to its color.
            foreach (DefRsStatusRecord item in _cachedStatuses)
            {
                result.Add(item.DisplayDescription);
            }
            return result;
        }

        public List<Color> GetStatusColorList()
        {
            return _statusColorList;
        }


        public Color GetProviderColorList(string providerId)
        {
            return ProviderColorRecord.FindRGBColorByProvid(providerId);
        }


        public List<string> GetTypeDescriptions()
        {
            var result = new List<string>();
            foreach (ApptType item in _cachedTypes.GetData())
            {
                result.Add(item.DisplayDescription);
            }
            return result;
        }

        public IEnumerable<IApptListViewRecord> AppointmentCache
        {
            get
            {
                // Null only until LoadCachedData has run once. After that it is at least an empty
                // list.
                if (_cachedAppointments == null)
                    return null;
                return _cachedAppointments;
            }
        }

        public bool DeleteAppointments(IEnumerable<IApptListViewRecord> appts)
        {
            var successfulLoad = true;
            try
            {
                // Every delete runs on one connection and commits once. An exception rolls back
                // all of them and skips the cache update.
                using (Connection con = Manager.GetNewConnection())
                {
                    try
                    {
                        con.Open(true);

                        foreach (ApptListPreviewRecord appt in appts)
                        {
                            SPParamTuple[] paramTuples = new SPParamTuple[]
                                {
                                    new SPParamTuple("_apptid", appt.AppointId),
                                    new SPParamTuple("_userid", Password.GetLoggedUserId())
                                };
                            con.ExecuteStoredProc("admin.sp_deleteappointment", paramTuples);
                        }

                        con.Commit();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("There was a problem deleting the appointment(s): " + e.Message);
                        con.Rollback();
                        successfulLoad = false;
                    }
                    finally
                    {
                        if (con.IsConnectionOpen())
                            con.Close();
                    }
                }

                if (successfulLoad)
                {
                    // Removes the deleted rows from the cache locally instead of re-querying.
                    // Subscribers are then told which records were deleted.
                    _cachedAppointments.RemoveAll(delegate(ApptListPreviewRecord cachedAppt)
                    {
                        return appts.Any(delegate(IApptListViewRecord appt)
                        {
                            return appt.GetApptId == cachedAppt.AppointId;
                        }
                        );
                    }
                   );
                    Execute(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Deleted, EEntityType.Appointment), appts.ToArray());
                }
            }
            catch (Exception e)
            {
                successfulLoad = false;
                Console.WriteLine("There was a problem deleting the appointment(s): " + e.Message);
            }

            return successfulLoad;
        }

        public bool BreakAppointments(IEnumerable<IApptListViewRecord> appts)
        {
            var success = true;
            var ids = new List<int>();
            try
            {
                using (Connection con = Manager.GetNewConnection())
                {
                    try
                    {
                        con.Open(true);

                        foreach (ApptListPreviewRecord appt in appts)
                        {
                            // Skips completed appointments and broken ones that are not on the
                            // pinboard. A broken appointment still on the pinboard is processed.
                            if (!(appt.IsBroken && !appt.OnPinboard) && !appt.IsApptComplete)
                            {
                                SPParamTuple[] paramTuples = new SPParamTuple[]
                                {
                                    new SPParamTuple("_apptid", appt.AppointId),
                                    new SPParamTuple("_userid", Password.GetLoggedUserId()),
                                };
                                con.ExecuteStoredProc("admin.sp_breakappointment", paramTuples);
                                // Only rows actually sent to the procedure are reloaded
                                // afterwards.
                                ids.Add(appt.AppointId);
                            }
                        }
                        con.Commit();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("There was a problem breaking the appointment(s): " + e.Message);
                        con.Rollback();
                        success = false;
                    }

                }
                if (success)
                {
                    // An empty id list, for example when every row was skipped, makes
                    // LoadSpecificData return without any notification.
                    LoadSpecificData(ids);
                }
            }
            catch (Exception e)
            {
                success = false;
                Console.WriteLine("There was a problem breaking the appointment(s): " + e.Message);
            }

            return success;
        }

        public void SendEmailToPatient()
        {
            var patId = GetSelectedPatientID();
            if (patId != 0)
            {
                PatientSendEMail.SendPatientEMail(new Patient(patId), EPelneroModule.AppointmentBook, false, 0);
            }
        }

        public bool SetAppointmentStatuses(IEnumerable<IApptListViewRecord> appts, object status)
        {
            if (appts == null || status == null)
            {
                return false;
            }

            var success = true;
            var ids = new List<int>();
            using (Connection con = Manager.GetNewConnection())
            {
                con.Open(true);
                try
                {
                    foreach (ApptListPreviewRecord appt in appts)
                    {
                        // An unscheduled appointment is skipped with a console message. It does
                        // not count as a failure.
                        if (appt.GetApptSchDate == DateTime.MinValue)
                        {
                            Console.WriteLine(string.Format("Invalid attempt assigning status to Unscheduled appointment: {0}", appt.GetApptId));
                        }
                        else
                        {
                            // The status text is matched against the cached descriptions. Text
                            // that matches nothing yields 0.
                            var statusId = GetStatusID((string)status);
                            SPParamTuple[] paramTuples = new SPParamTuple[]
                                {
                                    new SPParamTuple("_data", GetXMLForStatusChangeStoredProc(appt, statusId)),
                                    new SPParamTuple("_apptnote", appt.ApptNote),
                                    new SPParamTuple("_isNewAppt", false)
                                };
                            // Each appointment is edited through an XML payload plus its existing
                            // note, flagged as not new.
                            con.ExecuteStoredProc("admin.p_sp_editpatientappointment", paramTuples);
                            ids.Add(appt.AppointId);
                        }

                    }
                    // Any exception before this commit sets success to false, so nothing is
                    // reloaded.
                    con.Commit();
                }
                catch (Exception e)
                {
                    Console.WriteLine("There was a problem setting the status: " + e.Message);
                    success = false;
                }
            }
            if (success)
            {
                LoadSpecificData(ids);
            }

            return success;
        }

        private string GetXMLForStatusChangeStoredProc(ApptListPreviewRecord appt, int statusID)
        {
            // Builds the payload by string concatenation. Appointment 12, patient 34 and status 5
            // give "<Appt_Rec> <ApptId>12</ApptId> <PatientId>34</PatientId> <Status>5</Status>
            // <ExecutingUser>…</ExecutingUser> </Appt_Rec>".
            return "<Appt_Rec> " +
                "<ApptId>" +
                appt.AppointId.ToString() +
                "</ApptId> " +

                "<PatientId>" +
                appt.PatientId.ToString() +
                "</PatientId> " +

                "<Status>" +
                statusID.ToString() +
                "</Status> " +

                "<ExecutingUser>" +
                Password.GetLoggedUserId() +
                "</ExecutingUser> " +
                "</Appt_Rec>";

        }


        public bool MoveApptsToPinboard(IEnumerable<IApptListViewRecord> appts)
        {
            // Unlike the other actions, success starts false and becomes true only once the commit
            // has returned.
            var success = false;
            var ids = new List<int>();
            try
            {
                using (Connection con = Manager.GetNewConnection())
                {
                    try
                    {
                        con.Open(true);
                        foreach (ApptListPreviewRecord appt in appts)
                        {
                            // Completed appointments are left off the pinboard and out of the
                            // reload list.
                            if (!appt.IsApptComplete)
                            {
                                SPParamTuple[] paramTuples = new SPParamTuple[]
                                {
                                    new SPParamTuple("_apptid", appt.AppointId),
                                    new SPParamTuple("_userid", Password.GetLoggedUserId()),
                                };
                                con.ExecuteStoredProc("admin.p_sp_pinboardappointment", paramTuples);
                                ids.Add(appt.AppointId);
                            }
                        }
                        con.Commit();

                        success = true;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("There was a problem pinboarding the appointment(s): " + e.Message);
                        con.Rollback();
                        success = false;
                    }

                }
                if (success)
                {
                    LoadSpecificData(ids);
                }
            }
            catch (Exception e)
            {
                success = false;
                Console.WriteLine("There was a problem pinboarding the appointment(s): " + e.Message);
            }

            return success;
        }

        public void UpdateSpecificAppt(IApptListViewRecord appt)
        {
            var ids = new List<int>();
            // Wraps one id in a list so the shared partial reload path can refresh that row.
            ids.Add(appt.GetApptId);
            LoadSpecificData(ids);
        }

        #endregion

        #region ThemeMethods
        public ApptViewSetupTheme LastTheme
        {
            get
            {
                var lastTheme = (ApptViewSetupTheme)_themeManager.GetLastTheme();
                // When no theme exists, a placeholder standard theme spanning two days is
                // returned. The placeholder is not stored in the theme manager.
                if (lastTheme == null)
                {
                    lastTheme = new ApptViewSetupTheme();
                    lastTheme.ThemeName = "No Lists Have been setup";
                    lastTheme.ThemeType = EThemeType.StandardTheme;
                    lastTheme.TimeSpanNumber = 2;
                    lastTheme.TimeSpanType = ERelativeDateOffset.Days;
                }
                return lastTheme;
            }
            set
            {
                // Only a changed theme is stored and reloaded, which avoids a needless background
                // query.
                if (ThemeHasChanged(value))
                {
                    _themeManager.SetLastTheme(value);
                    LoadCachedData();
                }
            }
        }

        private bool ThemeHasChanged(ApptViewSetupTheme themeToCompare)
        {
            var changed = false;
            var currentLastTheme = (ApptViewSetupTheme)_themeManager.GetLastTheme();

            // Compares by reference. The same instance falls through to the manager's own
            // last-used check.
            if (themeToCompare != currentLastTheme)
            {
                changed = true;
            }
            else
            {
                //compare references is not good enough if you save the theme without changing it
                changed = !_themeManager.IsThemeTheLastUsedTheme(themeToCompare);
            }
            return changed;
        }
        #endregion

        #region data methods

        public void LoadCachedData()
        {
            ApptListViewRecord.RefreshPracticeRecord();
            // The cache is emptied at once, so until the worker finishes the count is 0 and no
            // rows show.
            _cachedAppointments = new List<ApptListPreviewRecord>();

            _cachedStatuses = DefRsStatusRecord.LoadAll();
            LoadStatusColorList(); //need to cache this every time because they are stored per computer

            // The completed handler is detached before cancelling, so a stale worker that runs to
            // the end cannot overwrite the newer cache. Worker_DoWork never reads
            // CancellationPending, so CancelAsync only sets the flag.
            if (_lastWorker.IsBusy)
            {
                _lastWorker.RunWorkerCompleted -= Worker_RunWorkerCompleted;
                _lastWorker.CancelAsync();
            }

            _lastWorker = new BackgroundWorker();
            _lastWorker.DoWork += Worker_DoWork;
            _lastWorker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            _lastWorker.WorkerSupportsCancellation = true;
            // The theme is passed as the argument, so the worker queries with the theme that was
            // current when it started.
            _lastWorker.RunWorkerAsync(LastTheme);
        }

        private void SetApptColor(ApptListPreviewRecord rec)
        {
            rec.ApptColor = ProviderColorRecord.FindRGBColorByProvid(rec.ProviderId);
        }

        public void LoadSpecificData(List<int> idList)
        {
            // An empty list returns at once, without touching _prevSelectedAppts or notifying
            // subscribers.
            if (idList.Count <= 0)
            {
                return;
            }

            _prevSelectedAppts.Clear();
            foreach (var id in idList)
            {
                _prevSelectedAppts.Add(id);
            }


            // The old copies are removed first. An id that no longer matches the filters, such as
            // one moved outside the date range, therefore drops out of the cache.
            _cachedAppointments.RemoveAll(delegate(ApptListPreviewRecord x)
            {
                return idList.Contains(x.AppointId);
            }
           );

            var viewTheme = (ApptViewSetupTheme)_themeManager.GetLastTheme();
            DateTime toDate = viewTheme.GetToDate(BaseDate);
            DateTime fromDate = viewTheme.GetFromDate(BaseDate);

            EntityCollection<ApptListViewRecord> viewRecords;

            // Uses the same three-way choice as GetApptListViewRecords, with the query narrowed to
            // the given ids.
            if (viewTheme.DateOption == EDateOption.On)
            {
                viewRecords = ApptListViewRecord.LoadSpecificForSingleDate(viewTheme.ProviderListString,
                                                                            viewTheme.OperatoryListString,
                                                                            viewTheme.ApptTypeListString,
                                                                            BaseDate,
                                                                            idList);
            }
            else if (viewTheme.DateOption == EDateOption.All)
            {
                viewRecords = ApptListViewRecord.LoadSpecificByNonDateRanges(viewTheme.ProviderListString,
                                                                            viewTheme.OperatoryListString,
                                                                            viewTheme.ApptTypeListString,
                                                                            idList);
            }
            else
            {
                viewRecords = ApptListViewRecord.LoadSpecificByRanges(viewTheme.ProviderListString,
                                                                            viewTheme.OperatoryListString,
                                                                            viewTheme.ApptTypeListString,
                                                                            fromDate,
                                                                            toDate,
                                                                            idList);
            }

            foreach (ApptListViewRecord viewRecord in viewRecords)
            {
                var entry = new ApptListPreviewRecord(viewRecord);
                SetApptColor(entry);
                _cachedAppointments.Add(entry);
            }

            // A full recompute over the cache, so removed and re-added rows are each counted once.
            _cachedProduction = 0;
            foreach (ApptListPreviewRecord viewRecord in _cachedAppointments)
            {
                _cachedProduction += viewRecord.Amount;
            }

            // The payload is null, so subscribers must read AppointmentCache again to see the
            // changes.
            Execute(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.Changed, EEntityType.Appointment), null);

        }

        public int GetStatusID(string statusDescription)
        {
            foreach (DefRsStatusRecord status in _cachedStatuses)
            {
                // A culture-sensitive, case-sensitive comparison. The first match wins, and when
                // nothing matches the result is 0.
                if (String.Compare(status.DisplayDescription, statusDescription) == 0)
                {
                    return status.DefId;
                }
            }
            return 0;
        }

        public int GetStatusCount()
        {
            return _cachedStatuses.Count;
        }

        private void LoadStatusColorList()
        {
            _statusColorList = new List<Color>();

            foreach (DefRsStatusRecord status in _cachedStatuses)
            {
                // One color per status, in _cachedStatuses order, keeping both lists aligned by
                // index.
                var color = Appt_PInvoker.GetApptStatusColor((int)status.DefId);
                _statusColorList.Add(color);
            }
        }

        #endregion

        #region Helper Methods for Data

        //This method does not have a hook for the
        //FeatureFlipping because it displays that data
        //based in the algorithm it uses other methods
        //that are hooked up for the feature flipping
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Runs on a worker thread. Its only output is e.Result: a list of rows, or the
                // string "ERROR" when an exception escapes.
                using (Connection con = Manager.GetNewConnection())
                {
                    // The theme captured when RunWorkerAsync was called.
                    var loadData = (ApptViewSetupTheme)e.Argument;

                    DateTime toDateSpan = loadData.GetToDate(BaseDate);
                    DateTime fromDateSpan = loadData.GetFromDate(BaseDate);

                    EntityCollection<ApptListViewRecord> viewRecords = GetApptListViewRecords(loadData, con, fromDateSpan, toDateSpan);
                    var tempList = new List<ApptListPreviewRecord>();
                    // Loads the provider caches on this connection before SetApptColor looks up
                    // colors for each row.
                    ProviderColorRecord.LoadProviderCaches(con);
                    foreach (ApptListViewRecord viewRecord in viewRecords)
                    {
                        var entry = new ApptListPreviewRecord(viewRecord);
                        SetApptColor(entry);
                        tempList.Add(entry);
                    }
                    e.Result = tempList;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("There was a problem loading data : " + ex.Message);
                // This sentinel is recognised by Worker_RunWorkerCompleted through an exact type
                // check.
                e.Result = "ERROR";
            }

        }


        /// <summary>
        /// This is the common code that handles loading the data, and checking for errors
        /// If a new query is required to get data for list view, this data should
        /// hook into the same method, and only check error and cancellation once.
        /// </summary>
        /// <param name="loadData">the theme information</param>
        /// <param name="con">the Pelnero connection</param>
        /// <param name="fromDateSpan">the start dat</param>
        /// <param name="toDateSpan">the end date</param>
        /// <returns></returns>
        private EntityCollection<ApptListViewRecord> GetApptListViewRecords(ApptViewSetupTheme loadData, Connection con, DateTime fromDateSpan, DateTime toDateSpan)
        {
            // Query failures are caught here and shown in a message box, and an empty collection
            // is returned. Those failures therefore reach the caller as zero rows, not as the
            // "ERROR" result.
            EntityCollection<ApptListViewRecord> viewRecords = null;
            try
            {
                if (loadData.DateOption == EDateOption.On)
                {
                    viewRecords = ApptListViewRecord.LoadForSingleDate(loadData.ProviderListString, loadData.OperatoryListString,
                        loadData.ApptTypeListString, BaseDate, con);
                }
                else if (loadData.DateOption == EDateOption.All)
                {
                    viewRecords = ApptListViewRecord.LoadByNonDateRanges(loadData.ProviderListString, loadData.OperatoryListString,
                        loadData.ApptTypeListString, con);
                }
                else
                {
                    viewRecords = ApptListViewRecord.LoadByRanges(loadData.ProviderListString, loadData.OperatoryListString,
                            loadData.ApptTypeListString, fromDateSpan, toDateSpan, con);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("There was an error loading the data : [" + ex.Message + "]");
                var phone = "1-800-555-0100";
                // The practice's business region decides which of two support numbers the message
                // shows.
                if (RallatoSysCache.Practice.BusinessRegion == EBusinessRuleRegion.Banner)
                {
                    phone = "1-800-555-0199";
                }

                MessageBox.Show("An error occurred loading appointments.\n\nPlease contact Pelnero Support at " + phone + " for assistance.",
                                "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Ensures callers always receive a collection, never null.
                if (viewRecords == null)
                {
                    viewRecords = EntityCollection<ApptListViewRecord>.EmptyCollection();
                }
            }

            return viewRecords;
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // Results from a cancelled worker are ignored, so the cache stays as it was.
            if (!e.Cancelled)
            {
                var error = "ERROR";

                // The string sentinel is detected by exact type, and then by value.
                if (e.Result.GetType() == error.GetType())  //DOES NOT LIKE "IS"
                {
                    if ((string)e.Result == error)
                    {
                        // On error the cache stays empty from LoadCachedData. CacheLoadComplete is
                        // still published, with an Unknown view operation type, so listeners can
                        // tell the two cases apart.
                        Execute(new SubscriptionKey(EViewOperationType.Unknown, EOperationType.CacheLoadComplete, EEntityType.Appointment), null);
                    }

                }
                else
                {
                    // Replaces the cache with the worker's list, discarding any partial changes
                    // made while it ran.
                    _cachedAppointments = (List<ApptListPreviewRecord>)e.Result;
                    _cachedTypes.GetData();

                    _cachedProduction = 0;
                    // The selection total is reset because the selected rows belonged to the
                    // replaced list.
                    _cachedSelectedProduction = 0;
                    foreach (ApptListViewRecord viewRecord in _cachedAppointments)
                    {
                        _cachedProduction += viewRecord.Amount;
                    }

                    Execute(new SubscriptionKey(EViewOperationType.EntityOperation, EOperationType.CacheLoadComplete, EEntityType.Appointment), null);
                }

            }
        }
    #endregion
        #region external launch methods

        public void EditAppointment()
        {
            if (_selectedAppointment != null)
            {
                // Only a true return reloads the edited row. The id is read again after the
                // dialog, from the same selected record.
                var ret = Appt_PInvoker.Launch_EditAppointment_Dlg(_selectedAppointment.AppointId, _selectedAppointment.PatientId);

                if (ret)
                {
                    var ids = new List<int>();
                    ids.Add(_selectedAppointment.AppointId);
                    LoadSpecificData(ids);
                }
            }
        }

        public void RunInsuranceInfoDlg()
        {
            if (_selectedAppointment != null)
            {
                // Does nothing when no appointment is selected.
                Appt_PInvoker.Launch_InsuranceInfo_Dlg(_selectedAppointment.PatientId);
            }
        }

        public void CompleteSelectedProcedure()
        {
            if (_selectedAppointment != null)
            {
                // Only a true return reloads the row, as in EditAppointment.
                var ret = Appt_PInvoker.Launch_CompleteAppointment_Dlg(_selectedAppointment.AppointId);

                if (ret)
                {
                    var ids = new List<int>();
                    ids.Add(_selectedAppointment.AppointId);
                    LoadSpecificData(ids);
                }
            }
        }

        #region purge methods
        public void PurgeAppointments()
        {
            Appt_PInvoker.Launch_PurgeAppointments_Dlg();
        }

        public void PurgeUnscheduledAppointments()
        {
            var purgeData = new PurgeApptData();
            // Prefills the purge form with a one-year offset. Null from the form means it was
            // dismissed, and nothing is purged.
            purgeData.UnitOffset = ERelativeDateOffset.Years;
            purgeData.UnitValue = (int)1;

            var data = PurgeAppointmentForm.Launch(purgeData, true);
            if (data != null)
            {
                PurgeUnscheduledAppointmentManager purge = new PurgeUnscheduledAppointmentManager();
                // The watchdog runs only while the task runs. The task receives CheckPulse to keep
                // restarting it and LogInfo to record progress.
                _timer.Start();
                purge.ProcessTask(data, LogInfo, CheckPulse);
                _timer.Stop();

                // A full reload follows, because the purge may have removed any cached row.
                LoadCachedData();
            }
        }

        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Runs on a timer thread when no pulse arrived within the interval. Stopping the timer
            // keeps TimedOut set until the next CheckPulse.
            TimedOut = true;
            _timer.Stop();
        }

        protected void CheckPulse()
        {
            // Stop then Start restarts the countdown from zero, so each pulse buys a full
            // interval.
            _timer.Stop();
            _timer.Start();
            TimedOut = false;
        }

        protected void LogInfo(ELogLevel logLevel, String logData)
        {
            // The logger is created on first use and then reused across later purge runs.
            if (_logger == null)
            {
                _logger = new DetailLogger(ELogLevel.InfoDetail);
            }

            _logger.AddLogEntry(logLevel, logData);
        }
        #endregion

        public bool PracticeSetupDialog()
        {
            return Appt_PInvoker.LaunchPracticeSetupDialog();
        }

        public bool ProviderSetupDialog()
        {
            return Appt_PInvoker.Launch_ProviderSetup_Dlg();
        }

        public bool PracticeScheduleDialog(DateTime date)
        {
            return Appt_PInvoker.Launch_PracticeSchedule_Dlg(date);
        }

        public void PrintRouteSlipForSelectedAppointment()
        {
            // Passes 0 when nothing is selected.
            Appt_PInvoker.Launch_PrintRouteSlipForSelectedAppointment_Dlg(GetSelectedAppointmentID());
        }

        #endregion

        public IPatientToolbarSettings GetPatientToolbarSettings(int patId)
        {
            IPatientToolbarSettings selectedPerson;
            // 0 means no patient, and a default Patient is returned in that case.
            if (patId != 0)
            {
                selectedPerson = new Patient(patId);
            }
            else
            {
                selectedPerson = new Patient();
            }

            return selectedPerson;
        }
    }
}
