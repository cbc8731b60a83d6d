/*
 * Holds the hover popup's delay and a show or hide flag for each detail it can display, and moves
 * them to and from the application settings section APPTBOOK\HOVERWINDOW through RegFuncs. The
 * constructor either loads the stored values or starts with every flag on and the default delay.
 * Load and Apply use one fixed key per property, so a key renamed in one method must be renamed in
 * the other or the setting is lost between runs. Nothing is saved until Apply is called.
 */
using Rallato.Shared.Nondb;

namespace Rallato.ApptBook.API.Controls
{
    internal class HoverWindowSettings
    {
        private const string _registrySection = @"APPTBOOK\HOVERWINDOW";

        /// <summary>
        /// Used both as the starting delay when the constructor skips loading and as the default
        /// argument Load passes for the Delay key.
        /// </summary>
        internal const int DEFAULT_DELAY = 1250;

        internal HoverWindowSettings(bool load = true)
        {
            // With load false nothing is read from storage; the object starts with every flag
            // true, which Apply would then write out as the all-shown state.
            if (load)
                Load();
            else
            {
                DelayTime = DEFAULT_DELAY;
                ShowPatientPicture = true;
                ShowBirthdate = true;
                ShowAgeGender = true;
                ShowApptReason = true;
                ShowApptDate = true;
                ShowApptTime = true;
                ShowProvider = true;
                ShowAddlProv = true;
                ShowStaff = true;
                ShowOperatory = true;
                ShowAmount = true;
                ShowApptType = true;
                ShowSchedule = true;
                ShowApptStatus = true;
                ShowHomePhone = true;
                ShowWorkPhone = true;
                ShowMobilePhone = true;
                ShowEmail = true;
                ShowChartNum = true;
                ShowSSN = true;
                ShowRefBy = true;
                ShowIns = true;
                ShowEligibility = true;
                ShowAcctBalance = true;
                ShowApptNote = true;
            }
        }

        internal int DelayTime { get; set; }

        //user info
        internal bool ShowPatientPicture { get; set; }
        internal bool ShowBirthdate { get; set; }
        internal bool ShowAgeGender { get; set; }

        // Appointment
        internal bool ShowApptReason { get; set; }
        internal bool ShowApptDate { get; set; }
        internal bool ShowApptTime { get; set; }
        internal bool ShowProvider { get; set; }
        internal bool ShowAddlProv { get; set; }
        internal bool ShowStaff { get; set; }
        internal bool ShowOperatory { get; set; }
        internal bool ShowAmount { get; set; }
        internal bool ShowApptType { get; set; }
        internal bool ShowSchedule { get; set; }
        internal bool ShowApptStatus { get; set; }

        // Contact
        internal bool ShowHomePhone { get; set; }
        internal bool ShowWorkPhone { get; set; }
        internal bool ShowMobilePhone { get; set; }
        internal bool ShowEmail { get; set; }

        internal bool ShowChartNum { get; set; }
        internal bool ShowSSN { get; set; }

        //Misc
        internal bool ShowRefBy { get; set; }
        internal bool ShowIns { get; set; }
        internal bool ShowEligibility { get; set; }
        internal bool ShowAcctBalance { get; set; }

        internal bool ShowApptNote { get; set; }

        /// <summary>
        /// Stored values are inverted: 0 means shown and any other number means hidden, and 0 is
        /// also the default argument, so a key left at it reads as shown. For example a stored 2
        /// under "SSN" makes this return false, so ShowSSN becomes false.
        /// </summary>
        private bool GetRegisteryValue(string key) => RegFuncs.GetAppSettingsInt(_registrySection, key, 0) == 0;

        private void SetRegistryValue(string key, bool value)
        {
            // Writes 0 for shown and 2 for hidden, the encoding GetRegisteryValue reads back; any
            // nonzero number would read as hidden.
            if (value)
                RegFuncs.WriteAppSettings(_registrySection, key, 0);
            else
                RegFuncs.WriteAppSettings(_registrySection, key, 2);
        }

        /// <summary>
        /// Overwrites every property, so any change made since construction and not yet applied is
        /// discarded.
        /// </summary>
        internal void Load()
        {
            // The cast narrows GetAppSettingsInt's result to int; DEFAULT_DELAY is passed as the
            // default argument here as well.
            DelayTime = (int) RegFuncs.GetAppSettingsInt(_registrySection, "Delay", DEFAULT_DELAY);

            // Each flag reads its own key; a key such as "AS" or "Referred" is the stored name and
            // must match the one Apply writes.
            ShowPatientPicture = GetRegisteryValue("PatPict");
            ShowBirthdate = GetRegisteryValue("BirthDay");
            ShowAgeGender = GetRegisteryValue("AS");
            ShowApptReason = GetRegisteryValue("ApptReason");
            ShowApptDate = GetRegisteryValue("ApptDate");
            ShowApptTime = GetRegisteryValue("ApptTime");
            ShowProvider = GetRegisteryValue("Provider");
            ShowAddlProv = GetRegisteryValue("AddlProvider");
            ShowStaff = GetRegisteryValue("Staff");
            ShowOperatory = GetRegisteryValue("Operatory");
            ShowAmount = GetRegisteryValue("Amount");
            ShowApptType = GetRegisteryValue("ApptType");
            ShowSchedule = GetRegisteryValue("ScheduleType");
            ShowApptStatus = GetRegisteryValue("ApptStatus");
            ShowHomePhone = GetRegisteryValue("HomePhone");
            ShowWorkPhone = GetRegisteryValue("WorkPhone");
            ShowMobilePhone = GetRegisteryValue("MobilePhone");
            ShowEmail = GetRegisteryValue("EMail");
            ShowChartNum = GetRegisteryValue("ChartNumber");
            ShowSSN = GetRegisteryValue("SSN");
            ShowRefBy = GetRegisteryValue("Referred");
            ShowIns = GetRegisteryValue("InsuranceCarrier");
            ShowEligibility = GetRegisteryValue("InsuranceEligibility");
            ShowAcctBalance = GetRegisteryValue("AcctBalance");
            ShowApptNote = GetRegisteryValue("ApptNotes");
        }

        internal void Apply()
        {
            // Writes every value on each call, not only changed ones, in the same key order Load
            // reads them.
            RegFuncs.WriteAppSettings(_registrySection, "Delay", DelayTime);
            SetRegistryValue("PatPict", ShowPatientPicture);
            SetRegistryValue("BirthDay", ShowBirthdate);
            SetRegistryValue("AS", ShowAgeGender);
            SetRegistryValue("ApptReason", ShowApptReason);
            SetRegistryValue("ApptDate", ShowApptDate);
            SetRegistryValue("ApptTime", ShowApptTime);
            SetRegistryValue("Provider", ShowProvider);
            SetRegistryValue("AddlProvider", ShowAddlProv);
            SetRegistryValue("Staff", ShowStaff);
            SetRegistryValue("Operatory", ShowOperatory);
            SetRegistryValue("Amount", ShowAmount);
            SetRegistryValue("ApptType", ShowApptType);
            SetRegistryValue("ScheduleType", ShowSchedule);
            SetRegistryValue("ApptStatus", ShowApptStatus);
            SetRegistryValue("HomePhone", ShowHomePhone);
            SetRegistryValue("WorkPhone", ShowWorkPhone);
            SetRegistryValue("MobilePhone", ShowMobilePhone);
            SetRegistryValue("EMail", ShowEmail);
            SetRegistryValue("ChartNumber", ShowChartNum);
            SetRegistryValue("SSN", ShowSSN);
            SetRegistryValue("Referred", ShowRefBy);
            SetRegistryValue("InsuranceCarrier", ShowIns);
            SetRegistryValue("InsuranceEligibility", ShowEligibility);
            SetRegistryValue("AcctBalance", ShowAcctBalance);
            SetRegistryValue("ApptNotes", ShowApptNote);
        }
    }
}
