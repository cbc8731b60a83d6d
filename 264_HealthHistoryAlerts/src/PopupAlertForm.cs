/*
 * Shows a modal dialog listing a patient's active pop-up health history alerts. Three things gate
 * it: per-location app settings, a database count, and a per-day skip list kept in app settings.
 * LaunchAlertDlg stores the patient id in a static field, runs the checks in order, brings the
 * calling module's window forward, and opens the form only if it created the named mutex. The
 * constructor reads that static id, checks the logged-in user's health history right, and then
 * either shows the rights message or loads the alert rows. Ticking the checkbox before pressing OK
 * appends the patient to today's skip list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Rallato.Common.Security;
using Rallato.Common.WinInvoke;
using Rallato.Controls.Welvavel;
using Rallato.Persist;
using Rallato.POAssist;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;

namespace HealthHistoryAlerts
{
    public partial class PopupAlertForm : Form
    {
        /// <summary>
        /// Shown in both the overlay box and the note box when the user lacks the right to open
        /// health history.
        /// </summary>
        private const string InvalidRightsMessage = "May not be viewed according to your security option rights";
        /// <summary>
        /// Static so the static launch checks and the later constructor see the same patient;
        /// LaunchAlertDlg must set it before the form is built.
        /// </summary>
        private static int _patientId;
        private EntityCollection<HealthHistoryAlertsRecord> _healthHistoryCollection;
        /// <summary>
        /// These three are filled together by GetPopupAlertSkipValues; the skip id list is
        /// comma-terminated, such as "12,45,".
        /// </summary>
        private static string _registryDate;
        private static string _skipIds;
        private static string _todayDate;
        /// <summary>
        /// Display name of the calling location, set by ShouldShowPopupAlertForm and matched
        /// against window titles when bringing that module forward; ShowEverywhere leaves its
        /// earlier value in place.
        /// </summary>
        private static string _locationString = string.Empty;

        public PopupAlertForm()
        {
            InitializeComponent();
            InitializeExtras();
            HhAlertViewModel patientData = new HhAlertViewModel(_patientId);
            this.Text = patientData.DialogTitle;

            string userId = Password.GetLoggedUserId();
            bool userHasAccess = Password.DoesUserHaveRight(userId, EPermission.HealthHistoryOpen);

            // Without the right, the read-only overlay box, which has the same position and size
            // as the list, covers it, and no alert rows are loaded.
            if (!userHasAccess)
            {
                this.noPasswordRightsTextBox.Visible = true;
                this.noteTextBox.Text = InvalidRightsMessage;
                this.noPasswordRightsTextBox.Text = InvalidRightsMessage;
            }
            else
            {
                this.noPasswordRightsTextBox.Visible = false;
                this._healthHistoryCollection = EntityCollection<HealthHistoryAlertsRecord>.EmptyCollection();
                this.PopulateObjectListView();
            }
        }

        private void InitializeExtras()
        {
            // Turns the boolean Critical flag into a key, since the renderer below pairs keys with
            // images.
            this.Critical.AspectGetter = delegate(object row)
            {
                return ((row as HealthHistoryAlertsRecord).Critical) ? "check" : "Nocheck";
            };
            // "check" draws the critical icon, while "Nocheck" maps to null and leaves the cell
            // blank.
            this.Critical.Renderer = new MappedImageRenderer(new object[]
            {
                "check", Properties.Resources.HHCritical,
                "Nocheck", null
            });
        }
        
                /// <summary>
        /// Display the alert dialog.
        /// </summary>
        public static void LaunchAlertDlg(int patid, HHALERTLOCATION location)
        {
            _patientId = patid;
            
            // Order matters. ShouldShowPopupAlertForm sets _locationString, which is used just
            // below. The skip-list check, which may rewrite settings, runs only when the location
            // is enabled and alerts exist.
            if (ShouldShowPopupAlertForm(location) && HasPatAlertsToShow() && CheckValueShowAgainToday())
            {
                var bringToFront = new RallatoBringToFront();
                //only allow one instance
                var mutexVal = true;
                // With initiallyOwned true, only the caller that creates the named mutex gets
                // mutexVal true and shows the form; a later caller gets false and only brings the
                // window forward.
                using (var onlyPopupAlertFormMutex = new Mutex(true, "RallatoHHPopupAlertFormMutex", out mutexVal))
                {
                    bringToFront.ReliableSetWindowToForeground(_locationString);

                    if (mutexVal) //only one instance
                    {
                        var popupAlertForm = new PopupAlertForm();
                        // ShowDialog blocks until the form closes, so the mutex stays held while
                        // the dialog is open.
                        popupAlertForm.ShowDialog();
                        // Under Mono a named mutex still held when its handle is closed outlives it,
                        // so the module's next pop-up would never show.
                        onlyPopupAlertFormMutex.ReleaseMutex();
                    }
                }
            }
        }
        
                /// <summary>
        /// Makes sure that we don'tshow the popup form if the user pushed the do not show today
        /// button.
        /// </summary>
        /// <returns></returns>
        private static bool CheckValueShowAgainToday()
        {
            bool showAgainToday = true;

            // Commas on both sides make the match exact: with skip list "12,45," the text
            // ",12,45," contains ",45," for patient 45 but not ",4," for patient 4. A false date
            // check short-circuits, so the list is not searched.
            if (VerifyDoNotShowAgainToday() && ("," + _skipIds).Contains("," + _patientId + ","))
            {
                showAgainToday = false;
            }

            return showAgainToday;
        }
        
                /// <summary>
        /// Gets the registry value to skip the popup foem
        /// </summary>
        private static void GetPopupAlertSkipValues()
        {
            _registryDate = RegFuncs.GetAppSettingsString("HealthHistory", "PopupAlertSkipDate", string.Empty);
            _skipIds = RegFuncs.GetAppSettingsString("HealthHistory", "PopupAlertSkipIds", string.Empty);
            // Formatted the same way as the stored date so VerifyDoNotShowAgainToday can compare
            // them as plain strings.
            _todayDate = DateTime.Now.ToString("M/d/yyyy");
        }
        
                /// <summary>
        /// Resets the list if the date changes
        /// </summary>
        /// <returns>True if the stored skip list is from today</returns>
        private static bool VerifyDoNotShowAgainToday()
        {
            GetPopupAlertSkipValues();
            // On a new day, or when no date is stored, the stored id list is emptied and today's
            // date is written, so skips apply only on the day they were made.
            if (_registryDate.Equals(_todayDate) == false)
            {
                RegFuncs.WriteAppSettings("HealthHistory", "PopupAlertSkipIds", string.Empty);
                RegFuncs.WriteAppSettings("HealthHistory", "PopupAlertSkipDate", _todayDate);
                return false;
            }
            return true;
        }

                /// <summary>
        /// Returns bool true if the patient has hh alert(s) to show.
        /// </summary>
        public static bool HasPatAlertsToShow()
        {
            var hasAlerts = false;

            //find HH Alerts and determine if there are any HH Linked to the patient
            try
            {
                int records;
                using (Rallato.Persist.Core.Connection conn = new Rallato.Persist.Core.Manager().CreateConnection())
                {
                    // Uses the same popup and status filter as PopulateObjectListView, so a
                    // nonzero count means the dialog has rows to list.
                    string sql = String.Format("SELECT COUNT(*) FROM admin.hhlinkpat_item WHERE patid={0} AND hhlinkpat_item.popup = 1 AND hhlinkpat_item.status = 1", _patientId);
                    records = (int)conn.ExecuteSQLScalarQuery(sql);
                }

                if (records > 0)
                {
                    hasAlerts = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged, leaving hasAlerts false so no dialog opens.
                Console.WriteLine("Error in HasPatAlertsToShow(): " + ex.Message);
            }

            return hasAlerts;
        }

                /// <summary>
        /// Checks the application settings for health histories and enabled by location.
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        public static bool ShouldShowPopupAlertForm(HHALERTLOCATION location)
        {
            var locations = new[] { ',' };
            var shouldOpenPopupAlert = false;

            // ShowEverywhere skips the settings lookup entirely and does not touch
            // _locationString.
            if (HHALERTLOCATION.ShowEverywhere == location)
            {
                return true;
            }

            switch (location)
            {
                case HHALERTLOCATION.ContinuingCare:
                    _locationString = "Continuing Care";
                    break;
                case HHALERTLOCATION.CreateNewAppointment:
                    _locationString = "Create New Appointment";
                    break;
                case HHALERTLOCATION.DocumentCenter:
                    _locationString = "Document Center";
                    break;
                case HHALERTLOCATION.EditExistingAppointment:
                    _locationString = "Edit Exist Appointment";
                    break;
                case HHALERTLOCATION.FamilyFile:
                    _locationString = "Family File";
                    break;
                case HHALERTLOCATION.LabCaseManager:
                    _locationString = "Lab Case Manager";
                    break;
                case HHALERTLOCATION.Ledger:
                    _locationString = "Ledger";
                    break;
                case HHALERTLOCATION.MoveAppointment:
                    _locationString = "Move Appointment";
                    break;
                case HHALERTLOCATION.OfficeJournal:
                    _locationString = "Office Journal";
                    break;
                case HHALERTLOCATION.PatientChart:
                    _locationString = "Patient Chart";
                    break;
                case HHALERTLOCATION.Perio:
                    _locationString = "Perio";
                    break;
                case HHALERTLOCATION.Prescriptions:
                    _locationString = "Prescriptions";
                    break;
                case HHALERTLOCATION.Questionnaires:
                    _locationString = "Questionnaires";
                    break;
                case HHALERTLOCATION.SendMessage:
                    _locationString = "Send Message";
                    break;
                case HHALERTLOCATION.TreatmentPlanner:
                    _locationString = "Treatment Planner";
                    break;
            }

            // PopupModules holds a comma-separated list of location names; an empty or whitespace
            // value enables every location.
            var popupModules = RegFuncs.GetAppSettingsString("HealthHistory", "PopupModules", string.Empty);
            var popupModuleList = popupModules.Split(locations);

            // Each item must match exactly: "Ledger,Perio" enables Perio, but "Ledger, Perio"
            // splits into " Perio" and does not.
            if ((string.IsNullOrWhiteSpace(popupModules)) || (popupModuleList.Contains(_locationString)))
            {
                shouldOpenPopupAlert = true;
            }

            return shouldOpenPopupAlert;
        }
        
                /// <summary>
        /// Handles the ok button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OkButton_Click(object sender, EventArgs e)
        {
            // Records the skip before closing; with the control box hidden, OK (or Enter, through
            // AcceptButton) is the way the dialog closes.
            this.PopUpAlertShowAgainToday();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

                /// <summary>
        /// Adds this patient's id to the skip list.
        /// </summary>
        private void PopUpAlertShowAgainToday()
        {
            if (this.dontShowAgainCheckBox.CheckState == CheckState.Checked)
            {
                // Refreshes _skipIds from settings and writes today's date if it changed; the id
                // is then appended with a trailing comma so the comma match in
                // CheckValueShowAgainToday finds it.
                VerifyDoNotShowAgainToday();
                _skipIds = _skipIds + _patientId + ",";
                RegFuncs.WriteAppSettings("HealthHistory", "PopupAlertSkipIds", _skipIds);
            }
        }

                /// <summary>
        /// Handles opening the health history editor when you click the health history button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void healthHistoryButton_Click(object sender, EventArgs e)
        {
            // For patient 45 the argument is "/ID45"; the alert dialog itself is not closed.
            var args = "/ID" + _patientId;
            RallatoLauncherFuncs.LaunchPelneroApp("HealthHistory.exe", args);
        }

                /// <summary>
        /// Populates the list of health history alerts.  Only opens items that have 
        /// popup enabled set to true.
        /// </summary>
        private void PopulateObjectListView()
        {
            try
            {
                // Critical items sort first, and within each group the newest reported date comes
                // first.
                string sql = string.Format(
                    "SELECT patid, description, hhtype, reporteddate, hhlinkpat_item.critical, note, hhlinkpat_item.popup FROM admin.hhlinkpat_item LEFT JOIN admin.hhitem ON hhitemid=itemid " +
                    "WHERE patid={0} AND hhlinkpat_item.popup = 1 AND hhlinkpat_item.status = 1 " +
                    "ORDER BY hhlinkpat_item.critical DESC, reporteddate DESC", _patientId);

                // Rebuilt on each call so rows do not pile up across reloads.
                _healthHistoryCollection = EntityCollection<HealthHistoryAlertsRecord>.EmptyCollection();

                using (Rallato.Persist.Core.Connection conn = new Rallato.Persist.Core.Manager().CreateConnection())
                {
                    _healthHistoryCollection.AddRange(conn.ExecuteSQLQuerySelect<HealthHistoryAlertsRecord>(sql));
                }

                this.welvavelControl.SetObjects(_healthHistoryCollection);
                // Selects the first row, which by the sort order is the newest critical alert when
                // any exist.
                this.welvavelControl.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // Errors are only logged to the console; the dialog still opens, possibly with an
                // empty list.
                Console.WriteLine("Error in PopulateObjectListView(): " + ex.Message);
            }
        }

        /// <summary>
        /// Updates the note text box when a row is selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void welvavelControl_SelectionChanged(object sender, EventArgs e)
        {
            // When the selection is cleared, the previous note stays, since the box changes only
            // when a row is selected.
            if (this.welvavelControl.SelectedObject != null)
            {
                HealthHistoryAlertsRecord record = (HealthHistoryAlertsRecord)this.welvavelControl.SelectedObject;
                this.noteTextBox.Text = record.Note;
            }
        }

    }
}
