/*
 * Holds the Daily Huddle report's options and turns them into the readable section titles shown
 * for the report. HuddleSettingManager saves these options as XML bytes through the
 * attribute-mapped properties and loads them back the same way. The constructor creates the
 * selection lists and then calls SetDefaultValues, so a new object starts with every section
 * listed in enum order and a fixed subset unchecked; DefaultTheme and Copy both start from that
 * constructor. Section order and check state are two parallel lists, and the title methods use
 * each section's enum value as an index into m_reportSectionsAndOrderText.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Interfaces.Settings;
using Rallato.ReportBase;
using Rallato.XMLEngine;

namespace RptDailyHuddle
{   
    /// <summary>
    /// The XMLDocument, XMLSingleNode and XMLList attributes give the root and element names that
    /// XLMGenerator in HuddleSettingManager uses with ToXML and ToClass; the public fields above
    /// the constructor and HuddleDate carry no such attribute.
    /// </summary>
    [XMLDocument("HuddleOptions")]
    public class HuddleOptions : ITheme
    {
        public System.Collections.Generic.List<string> AllDentistIDs;
        public System.Collections.Generic.List<string> AllHygienistIDs;
        /// <summary>
        /// Plural unit names looked up by GetTimeString; the array order gives each time-unit value
        /// its meaning, so index 0 is days, 1 weeks, 2 months and 3 years.
        /// </summary>
        public string[] m_dateTypes = new string[] { "days", "weeks", "months", "years" };
        /// <summary>
        /// Singular names used when the count is exactly 1; this array must stay parallel to
        /// m_dateTypes so the same index names the same unit.
        /// </summary>
        public string[] m_dateTypesSingle = new string[] { "day", "week", "month", "year" };
        /// <summary>
        /// Phone type names; PhoneNumberTypesSelected stores indexes into this array, and
        /// GetPhoneTypesString and PhoneTypeSelected ignore any stored index at or past its length.
        /// </summary>
        public string[] PhoneNumberTypes = new string[] { "Home", "Work", "FAX", "Mobile", "Other" };

        /// <summary>
        /// Holds the same 25 titles in the same order as m_reportSectionsAndOrderText, with the key
        /// word of each configurable section in capitals and marked with an asterisk; its {0}
        /// markers stand for the same values.
        /// </summary>
        public string[] m_reportSectionsAndOrderTextCapital = new string[] {
            "Appointments with Appointment Note",
            "Appointments with a Lab Case",
            "Appointments with a selected Appointment STATUS*",
            "Appointments with a selected Appointment TYPE*",
            "Patients with {0} or more MISSED* Appointments",
            "Patients who have Health History Items",
            "Patients who have Patient/Family Alerts",
            "Patients who have a Note in the Family File",
            "Patients with a BIRTHDAY* within {0}",
            "New Patients",
            "Patients who were Referred To another Provider at previous Appointment",
            "Patients who have Treatment Plans",
            "Patients who have an Unscheduled or Broken Appointment",
            "Patients who have overdue CONTINUING CARE* with No Future Appointment",
            "Patients who have a Family Member with No Future Appointment",
            "Patients who have a CONSENT* Date > {0} ago",
            "Patients who have previous QUESTIONNAIRE* Response > {0} ago",
            "Patients who have No Email Address",
            "Patients who do not have a {0} PHONE* #",
            "Patients with insurance and an Eligibility Status that is not \"Eligible\"",
            "Patients who have No Insurance",
            "Patients who have an Account BALANCE* over ${0}",
            "Patients who have a family Payment Agreement Past Due",
            "Patients who have a Guarantor Note in Ledger",
            "Patients who have a selected BILLING* Type" };

        /// <summary>
        /// Section titles indexed by the integer value of EHuddleSectionAndOrder, so the entries
        /// must stay in the enum's order. GetSortOrderString fills each {0} from the matching
        /// option, such as MissedAppts, a GetTimeString result, the phone type list or the
        /// formatted AccountBalance. In "${0}" the dollar sign is literal text placed before the
        /// formatted amount.
        /// </summary>
        public string[] m_reportSectionsAndOrderText = new string[] {
            "Appointments with Appointment Note",
            "Appointments with a Lab Case",
            "Appointments with a selected Status",
            "Appointments with a selected Type",
            "Patients with {0} or more Missed Appointments",
            "Patients who have Health History Items",
            "Patients who have Patient/Family Alerts",
            "Patients who have a Note in the Family File",
            "Patients with a Birthday within {0}",
            "New Patients",
            "Patients who were Referred To another Provider at previous Appointment",
            "Patients who have Treatment Plans",
            "Patients who have an Unscheduled or Broken Appointment",
            "Patients who have overdue Continuing Care with No Future Appointment",
            "Patients who have a Family Member with No Future Appointment",
            "Patients who have a Consent Date > {0} ago",
            "Patients who have previous Questionnaire Response > {0} ago",
            "Patients who have No Email Address",
            "Patients who do not have a {0} Phone #",
            "Patients with insurance and an Eligibility Status that is not \"Eligible\"",
            "Patients who have No Insurance",
            "Patients who have an Account Balance over ${0}",
            "Patients who have a family Payment Agreement Past Due",
            "Patients who have a Guarantor Note in Ledger",
            "Patients who have a selected Billing Type" };

        /// <summary>
        /// Every list that SetDefaultValues clears is created before it is called, because Clear on
        /// a null list would throw. DentistsSelected and HygienistsSelected are not created here
        /// and stay null until something assigns them.
        /// </summary>
        public HuddleOptions()
        {
            ThemeName = "HuddleTheme";
            ThemeType = EThemeType.DefaultOption;

            AllDentistIDs = new System.Collections.Generic.List<string>();

            AllHygienistIDs = new System.Collections.Generic.List<string>();

            SectionsAndOrderSavedOrder = new List<EHuddleSectionAndOrder>();
            SectionsAndOrderCheckState = new List<bool>();
            ContinuingCareTypesSelected = new List<int>();
            IDsForContinuingCareTypes = new List<int>();
            AppointmentTypesSelected = new List<int>();
            PhoneNumberTypesSelected = new List<int>();
            ApptStatusesSelected = new List<int>();
            BillingTypesSelected = new List<int>();
            // Fills the section order and check lists and sets the "All" flags and time-unit
            // defaults; when DefaultTheme builds an object, its initializer runs after this call
            // and overrides some of these values.
            SetDefaultValues();
        }

        [XMLSingleNode("ByEntryDate")]
        public bool ByEntryDate { get; set; }

        [XMLSingleNode("AllDentists")]
        public bool AllDentists { get; set; }

        [XMLList("DentistsSelected")]
        public System.Collections.Generic.List<string> DentistsSelected { get; set; }

        [XMLSingleNode("AllHygienists")]
        public bool AllHygienists { get; set; }

        [XMLList("HygienistsSelected")]
        public System.Collections.Generic.List<string> HygienistsSelected { get; set; }

        [XMLSingleNode("DailyHuddleSummary")]
        public bool DailyHuddleSummary { get; set; }

        [XMLSingleNode("AppointmentNote")]
        public bool AppointmentNote { get; set; }

        [XMLSingleNode("Production")]
        public bool Production { get; set; }

        [XMLSingleNode("IncludeProcDentDetail")]
        public bool IncludeProcDentDetail { get; set; }

        [XMLSingleNode("IncludeProcHygDetail")]
        public bool IncludeProcHygDetail { get; set; }

        [XMLSingleNode("Collections")]
        public bool Collections { get; set; }

        [XMLSingleNode("CaseAcceptance")]
        public bool CaseAcceptance { get; set; }

        [XMLSingleNode("NewPatients")]
        public bool NewPatients { get; set; }

        [XMLSingleNode("IncludeNewPatDetail")]
        public bool IncludeNewPatDetail { get; set; }

        [XMLSingleNode("Scheduling")]
        public bool Scheduling { get; set; }

        [XMLSingleNode("IncludeSchedulingDentDetail")]
        public bool IncludeSchedulingDentDetail { get; set; }

        [XMLSingleNode("IncludeSchedulingHygDetail")]
        public bool IncludeSchedulingHygDetail { get; set; }

        [XMLSingleNode("ScheduledPatientsList")]
        public bool ScheduledPatientsList { get; set; }

        [XMLSingleNode("ScheduledPatientSummary")]
        public bool ScheduledPatientSummary { get; set; }

        [XMLSingleNode("IncludeAllScheduledPatients")]
        public bool IncludeAllScheduledPatients { get; set; }

        [XMLSingleNode("IncludePatientPhoneList")]
        public bool IncludePatientPhoneList { get; set; }

        [XMLSingleNode("CoverPage")]
        public bool CoverPage { get; set; }

        [XMLSingleNode("RouteSlip")]
        public bool RouteSlip { get; set; }

        [XMLSingleNode("SendToBatchIndex")]
        public int SendToBatchIndex { get; set; }

        [XMLSingleNode("TodaysAppointments")]
        public int TodaysAppointments { get; set; }

        [XMLSingleNode("NumCopies")]
        public int NumCopies { get; set; }

        /// <summary>
        /// Sections in their saved display order, paired by position with
        /// SectionsAndOrderCheckState; the two lists must keep the same length and be reordered
        /// together, or a section will read another section's check state.
        /// </summary>
        [XMLList("SectionsAndOrderSavedOrder")]
        public System.Collections.Generic.List<EHuddleSectionAndOrder> SectionsAndOrderSavedOrder { get; set; }

        [XMLList("SectionsAndOrderCheckState")]
        public System.Collections.Generic.List<bool> SectionsAndOrderCheckState { get; set; }

        [XMLSingleNode("AllContinuingCareTypes")]
        public bool AllContinuingCareTypes { get; set; }

        [XMLList("ContinuingCareTypesSelected")]
        public System.Collections.Generic.List<int> ContinuingCareTypesSelected { get; set; }

        /// <summary>
        /// Copy duplicates this list only together with ContinuingCareTypesSelected, and only when
        /// AllContinuingCareTypes is false.
        /// </summary>
        [XMLList("IDsForContinuingCareTypes")]
        public System.Collections.Generic.List<int> IDsForContinuingCareTypes { get; set; }

        [XMLSingleNode("AllAppointmentTypes")]
        public bool AllAppointmentTypes { get; set; }

        [XMLList("AppointmentTypesSelected")]
        public System.Collections.Generic.List<int> AppointmentTypesSelected { get; set; }

        [XMLSingleNode("AllPhoneNumberTypes")]
        public bool AllPhoneNumberTypes { get; set; }

        [XMLList("PhoneNumberTypesSelected")]
        public System.Collections.Generic.List<int> PhoneNumberTypesSelected { get; set; }

        [XMLSingleNode("AllApptStatusesSelected")]
        public bool AllApptStatusesSelected { get; set; }

        [XMLList("ApptStatusesSelected")]
        public System.Collections.Generic.List<int> ApptStatusesSelected { get; set; }

        [XMLSingleNode("AllBillingTypes")]
        public bool AllBillingTypes { get; set; }

        [XMLList("BillingTypesSelected")]
        public System.Collections.Generic.List<int> BillingTypesSelected { get; set; }

        [XMLSingleNode("MissedAppts")]
        public int MissedAppts { get; set; }

        /// <summary>
        /// Together with ConsentDateType, gives the count and time unit for the consent section
        /// title. The unit value is raised by one before GetTimeString, so 0 means weeks, 1 months
        /// and 2 years; 3 maps past the array and yields an empty time text.
        /// </summary>
        [XMLSingleNode("ConsentDateNum")]
        public int ConsentDateNum { get; set; }

        [XMLSingleNode("ConsentDateType")]
        public int ConsentDateType { get; set; }

        /// <summary>
        /// Count and unit for the questionnaire section title, with the same plus-one unit shift as
        /// the consent pair.
        /// </summary>
        [XMLSingleNode("ResponseNum")]
        public int ResponseNum { get; set; }

        [XMLSingleNode("ResponseType")]
        public int ResponseType { get; set; }

        /// <summary>
        /// Count and unit for the birthday window. BirthdayType is passed to GetTimeString
        /// unshifted, so 0 means days, 1 weeks, 2 months and 3 years.
        /// </summary>
        [XMLSingleNode("BirthdayNum")]
        public int BirthdayNum { get; set; }

        [XMLSingleNode("BirthdayType")]
        public int BirthdayType { get; set; }

        /// <summary>
        /// Shown in the balance section title through Utilities.GetMoneyString; DefaultTheme sets
        /// it to 10.
        /// </summary>
        [XMLSingleNode("AccountBalance")]
        public decimal AccountBalance { get; set; }

        [XMLSingleNode("SortOptions")]
        public int SortOptions { get; set; }

        [XMLSingleNode("UseAppointmentsFor")]
        public int UseAppointmentsFor { get; set; }

        [XMLSingleNode("IncludeDoubleScheduledTime")]
        public bool IncludeDoubleScheduledTime { get; set; }

        /// <summary>
        /// This property has no XML attribute. ProcessTask in HuddleSettingManager sets it to
        /// today's date just before it creates the report.
        /// </summary>
        public System.DateTime HuddleDate { get; set; }

        /// <summary>
        /// Formats a count and a unit, such as "3 months" or "1 week". A negative unit index is
        /// treated as 0 (days), and an index past the array end returns an empty string. Only a
        /// count of exactly 1 selects the singular name; every other count, including 0 and
        /// negatives, uses the plural, so (0, 1) gives "0 weeks".
        /// </summary>
        public string GetTimeString(int numUnits, int timeIndex)
        {
            string result = string.Empty;

            string formatString = "{0} {1}";
            if (timeIndex < 0)
            {
                timeIndex = 0;
            }
            if(numUnits == 1)
            {
                if (timeIndex < m_dateTypesSingle.Length)
                {
                    result = string.Format(formatString, numUnits, m_dateTypesSingle[timeIndex]);
                }
            }
            else
            {
                if (timeIndex < m_dateTypes.Length)
                {
                    result = string.Format(formatString, numUnits, m_dateTypes[timeIndex]);
                }
            }
            return result;
        }

        /// <summary>
        /// Joins the titles of all sections in their saved order, separated by ", ". The loop runs
        /// once per title in m_reportSectionsAndOrderText (25 times), so SectionsAndOrderSavedOrder
        /// needs at least that many entries or indexing throws; any entries past that count are
        /// left out.
        /// </summary>
        public string GetAllSortOrderStrings()
        {
            string result = string.Empty;

            for (int index = 0; index < this.m_reportSectionsAndOrderText.Length; index++)
            {
                if (index > 0)
                {
                    result += ", ";
                }
                string addString = GetSortOrderString(this.SectionsAndOrderSavedOrder[index]);
                result += addString;
            }
            return result;
        }

        /// <summary>
        /// Builds one section's title. Sections whose template holds {0} are filled from their
        /// option values, and all others return the template text unchanged.
        /// </summary>
        private string GetSortOrderString(EHuddleSectionAndOrder selection)
        {
            string resultString = string.Empty;
            string originalString = string.Empty;
            // The enum value is used directly as an array index, so it must fall within
            // m_reportSectionsAndOrderText.
            int index = (int)selection;

            switch (selection)
            {
                case EHuddleSectionAndOrder.PatientsWithMoreThan_MissedAppointments:
                    resultString = this.m_reportSectionsAndOrderText[index];
                    // For a count of 1 the template's final "s" is cut off before formatting.
                    // MissedAppts = 1 gives "Patients with 1 or more Missed Appointment", and 3
                    // gives "Patients with 3 or more Missed Appointments".
                    if (this.MissedAppts == 1)
                        resultString = resultString.Substring(0, resultString.Length - 1);
                    originalString = string.Format(resultString, this.MissedAppts);
                    break;
                case EHuddleSectionAndOrder.PatientsWithBirthdayWithin:
                    resultString = this.m_reportSectionsAndOrderText[index];
                    // With BirthdayNum 2 and BirthdayType 1, GetTimeString returns "2 weeks", and
                    // the title becomes "Patients with a Birthday within 2 weeks".
                    originalString = string.Format(resultString, GetTimeString(this.BirthdayNum, this.BirthdayType));
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago:
                    resultString = this.m_reportSectionsAndOrderText[index];
                    // The unit value is shifted up by one here. ConsentDateNum 1 with
                    // ConsentDateType 2 calls GetTimeString(1, 3), which returns "1 year" and
                    // gives "Patients who have a Consent Date > 1 year ago".
                    originalString = string.Format(resultString, GetTimeString(this.ConsentDateNum, this.ConsentDateType + 1));
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago:
                    resultString = this.m_reportSectionsAndOrderText[index];
                    originalString = string.Format(resultString, GetTimeString(this.ResponseNum, this.ResponseType + 1));
                    break;
                case EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum:
                    resultString = this.m_reportSectionsAndOrderText[index];
                    // When all phone types are selected, the title becomes "Patients who do not
                    // have a Home, Work, FAX, Mobile or Other Phone #".
                    originalString = string.Format(resultString, GetPhoneTypesString());
                    break;
                case EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size:
                    resultString = this.m_reportSectionsAndOrderText[index];
                    originalString = string.Format(resultString, Utilities.GetMoneyString(this.AccountBalance));
                    break;
                // Sections without a placeholder leave resultString empty and return the template
                // as it is.
                default:
                    originalString = this.m_reportSectionsAndOrderText[index];
                    break;
            }
            if (originalString.Length < 1)
            {
                originalString = resultString;
            }
            return originalString;
        }

        /// <summary>
        /// Lists the selected phone type names, with ", " between them and " or " before the last
        /// one. When AllPhoneNumberTypes is true, every name appears in array order. Otherwise
        /// names follow the stored order of PhoneNumberTypesSelected, so [3, 0] yields "Mobile or
        /// Home". An empty selection with the flag false returns an empty string.
        /// </summary>
        public string GetPhoneTypesString()
        {
            string resultString = string.Empty;
            int index;

            int countOfSelectedTypes = this.PhoneNumberTypesSelected.Count;
            if (this.AllPhoneNumberTypes == true)
            {
                countOfSelectedTypes = PhoneNumberTypes.Length;
            }
            int selectedCount = 0;
            for (index = 0; index < countOfSelectedTypes; index++)
            {
                // A stored index at or past the array length is skipped and not counted, so
                // selectedCount counts only the names actually written.
                if(this.AllPhoneNumberTypes == true || this.PhoneNumberTypesSelected[index] < this.PhoneNumberTypes.Length)
                {
                    selectedCount++;
                    if (selectedCount > 1)
                    {
                        // " or " is used only when the name being added brings selectedCount up to
                        // the loop's total; with no skipped entries, that puts it before the final
                        // name.
                        if (selectedCount == countOfSelectedTypes)
                        {
                            resultString += " or ";
                        }
                        else
                            resultString += ", ";
                    }
                    if (this.AllPhoneNumberTypes == true)
                    {
                        resultString += this.PhoneNumberTypes[index];
                    }
                    else
                        resultString += this.PhoneNumberTypes[this.PhoneNumberTypesSelected[index]];
                }
            }
            return resultString;
        }

        /// <summary>
        /// Returns true for any typeIndex when AllPhoneNumberTypes is set. Otherwise it returns
        /// true only if typeIndex appears in PhoneNumberTypesSelected and is within
        /// PhoneNumberTypes; the whole list is scanned even after a match.
        /// </summary>
        public bool PhoneTypeSelected(int typeIndex)
        {
            bool found = AllPhoneNumberTypes;
            int index;

            if (AllPhoneNumberTypes == false)
            {
                for (index = 0; index < this.PhoneNumberTypesSelected.Count; index++)
                {
                    if (this.PhoneNumberTypesSelected[index] < this.PhoneNumberTypes.Length && this.PhoneNumberTypesSelected[index] == typeIndex)
                        found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// Returns true when the ID appears in either the dentist or the hygienist selection. The
        /// AllDentists and AllHygienists flags are not consulted here.
        /// </summary>
        public bool IsProviderSelected(string provID)
        {
            bool found = false;

            if (IsDentistSelected(provID) || IsHygienistSelected(provID))
            {
                found = true;
            }

            return found;
        }

        public bool IsDentistSelected(string provID)
        {
            bool found = false;
            int index;

            // The two-argument string.Compare is case-sensitive and culture-sensitive, and the
            // loop stops at the first match. DentistsSelected must have been assigned, because the
            // constructor does not create it.
            for (index = 0; index < DentistsSelected.Count && found == false; index++)
            {
                if (string.Compare(provID, DentistsSelected[index]) == 0)
                {
                    found = true;
                }
            }

            return found;
        }

        public bool IsHygienistSelected(string provID)
        {
            bool found = false;
            int index;

            // Uses the same comparison and early exit as IsDentistSelected; HygienistsSelected
            // must also have been assigned before this is called.
            for (index = 0; index < HygienistsSelected.Count && found == false; index++)
            {
                if (string.Compare(provID, HygienistsSelected[index]) == 0)
                {
                    found = true;
                }
            }

            return found;
        }

        /// <summary>
        /// Finds the section in the saved order and returns the check state at the same position.
        /// Only positions present in both lists are searched, a section that is not found gives
        /// false, and if a section appears more than once the last match decides.
        /// </summary>
        public bool IsSelectionChecked(EHuddleSectionAndOrder section)
        {
            bool result = false;
            int index = -1;
            for (index = 0; index < SectionsAndOrderSavedOrder.Count && index < SectionsAndOrderCheckState.Count; index++)
            {
                if (SectionsAndOrderSavedOrder[index] == section)
                {
                    result = SectionsAndOrderCheckState[index];
                }
            }
            return result;
        }

        /// <summary>
        /// Builds new options that copy the filter lists, the time and threshold values, the sort
        /// and appointment settings, and the section order and check states. All other members,
        /// such as the provider choices, the report switches, NumCopies and the theme name, keep
        /// whatever the new object's constructor and SetDefaultValues set.
        /// </summary>
        public HuddleOptions Copy()
        {
            HuddleOptions result = new HuddleOptions();
            int index = 0;
            result.AllAppointmentTypes = this.AllAppointmentTypes;
            // Each selection list is copied only when its All flag is false. The new object's
            // lists start empty, so with the flag true the copy's list stays empty.
            if (this.AllAppointmentTypes == false)
            {
                for (index = 0; index < this.AppointmentTypesSelected.Count; index++)
                    result.AppointmentTypesSelected.Add(this.AppointmentTypesSelected[index]);
            }
            result.AllPhoneNumberTypes = this.AllPhoneNumberTypes;
            if(this.AllPhoneNumberTypes == false)
            {
                for (index = 0; index < this.PhoneNumberTypesSelected.Count; index++)
                {
                    result.PhoneNumberTypesSelected.Add(PhoneNumberTypesSelected[index]);
                }
            }
            result.AllApptStatusesSelected = this.AllApptStatusesSelected;
            if (this.AllApptStatusesSelected == false)
            {
                for (index = 0; index < this.ApptStatusesSelected.Count; index++)
                    result.ApptStatusesSelected.Add(this.ApptStatusesSelected[index]);
            }
            result.AllContinuingCareTypes = this.AllContinuingCareTypes;
            if (this.AllContinuingCareTypes == false)
            {
                for (index = 0; index < this.ContinuingCareTypesSelected.Count; index++)
                {
                    result.ContinuingCareTypesSelected.Add(this.ContinuingCareTypesSelected[index]);
                }
                for (index = 0; index < this.IDsForContinuingCareTypes.Count; index++)
                {
                    result.IDsForContinuingCareTypes.Add(this.IDsForContinuingCareTypes[index]);
                }
            }
            result.AllBillingTypes = this.AllBillingTypes;
            // The flag is read from result, which has just been set equal to this object's flag,
            // so the test matches the ones above.
            if(result.AllBillingTypes == false)
            {
                for(index = 0; index < BillingTypesSelected.Count; index++)
                {
                    result.BillingTypesSelected.Add(this.BillingTypesSelected[index]);
                }
            }

            result.MissedAppts = this.MissedAppts;
            result.ConsentDateNum = this.ConsentDateNum;
            result.ConsentDateType = this.ConsentDateType;
            result.ResponseNum = this.ResponseNum;
            result.ResponseType = this.ResponseType;
            result.BirthdayNum = this.BirthdayNum;
            result.BirthdayType = this.BirthdayType;
            result.AccountBalance = this.AccountBalance;
            result.SortOptions = this.SortOptions;
            result.UseAppointmentsFor = this.UseAppointmentsFor;

            // The new object's constructor already filled both lists through SetDefaultValues, so
            // they are cleared before the source's order and states are appended at the same
            // positions.
            result.SectionsAndOrderSavedOrder.Clear();
            result.SectionsAndOrderCheckState.Clear();
            foreach (EHuddleSectionAndOrder selection in this.SectionsAndOrderSavedOrder)
            {
                result.SectionsAndOrderSavedOrder.Add(selection);
            }
            foreach (bool state in this.SectionsAndOrderCheckState)
            {
                result.SectionsAndOrderCheckState.Add(state);
            }

            return result;
        }
        #region ITheme Members

        [XMLSingleNode("TName")]
        public string ThemeName { get; set; }

        [XMLSingleNode("TType")]
        public EThemeType ThemeType { get; set; }

        /// <summary>
        /// Each read builds a new instance. The constructor runs SetDefaultValues first and then
        /// the initializer overrides it, so values not named here, such as AllAppointmentTypes and
        /// the time-unit types, keep what SetDefaultValues set. HuddleSettingManager caches one in
        /// GetDefaultTheme and builds another when there are no saved settings.
        /// </summary>
        internal static HuddleOptions DefaultTheme
        {
            get { return new HuddleOptions
            {
                ThemeName = "Default",
                ThemeType = EThemeType.DefaultOption,

                ByEntryDate = true,

                AllDentists = true,
                AllHygienists = true,

                AllContinuingCareTypes = true,

                AllBillingTypes = true,

                CoverPage = true,
                RouteSlip = true,
                SendToBatchIndex = 0,

                TodaysAppointments = 1,

                DailyHuddleSummary = true,

                AppointmentNote = true,

                Production = true,
                IncludeProcDentDetail = false,
                IncludeProcHygDetail = false,

                Collections = true,
                CaseAcceptance = true,

                NewPatients = true,
                IncludeNewPatDetail = false,

                Scheduling = true,
                IncludeSchedulingDentDetail = false,
                IncludeSchedulingHygDetail = false,
                ScheduledPatientSummary = true,
                IncludeAllScheduledPatients = false,
                ScheduledPatientsList = false,
                IncludePatientPhoneList = false,
                AccountBalance = 10
            };  }
        }

        /// <summary>
        /// Resets the section order to every EHuddleSectionAndOrder value in ascending order of
        /// value, all checked, and then unchecks the sections named in the switch. It also resets
        /// the "All" flags, the time units and TodaysAppointments. Report switches, counts and
        /// AccountBalance are not touched, so calling this on an existing object leaves them as
        /// they were.
        /// </summary>
        public void SetDefaultValues()
        {
            SectionsAndOrderSavedOrder.Clear();
            SectionsAndOrderCheckState.Clear();
            // Each enum value adds one entry to both lists, which keeps them the same length for
            // IsSelectionChecked and GetAllSortOrderStrings.
            foreach (EHuddleSectionAndOrder section in (EHuddleSectionAndOrder[])Enum.GetValues(typeof(EHuddleSectionAndOrder)))
            {
                SectionsAndOrderSavedOrder.Add(section);
                SectionsAndOrderCheckState.Add(true);
            }

            EHuddleSectionAndOrder sectionSelection = EHuddleSectionAndOrder.AppointmentsWithSelectedStatus;

            // Any section that no case below matches stays checked.
            for (int index = 0; index < SectionsAndOrderSavedOrder.Count && index < SectionsAndOrderCheckState.Count; index++)
            {
                sectionSelection = SectionsAndOrderSavedOrder[index];
                switch(sectionSelection)
                {
                    case EHuddleSectionAndOrder.AppointmentsWithSelectedStatus:
                        SectionsAndOrderCheckState[index] = false;
                        break;
                    case EHuddleSectionAndOrder.AppointmentsWithSelectedType:
                        SectionsAndOrderCheckState[index] = false;
                        break;
                    case EHuddleSectionAndOrder.PatientsWhoHavePatientFamilyAlerts:
                        SectionsAndOrderCheckState[index] = false;
                        break;
                    case EHuddleSectionAndOrder.PatientsWhoHaveNoteInFamilyFile:
                        SectionsAndOrderCheckState[index] = false;
                        break;
                    case EHuddleSectionAndOrder.PatientsWithBirthdayWithin:
                        SectionsAndOrderCheckState[index] = false;
                        break;
                    case EHuddleSectionAndOrder.PatientsWhoWereReferredToAnotherProviderAtPreviousAppointment:
                        SectionsAndOrderCheckState[index] = false;
                        break;
                    case EHuddleSectionAndOrder.PatientsWhoHaveConsentDate_ago:
                        SectionsAndOrderCheckState[index] = false;
                        break;
                    case EHuddleSectionAndOrder.PatientsWhoHavePreviousQuestionnaireResponse_ago:
                        SectionsAndOrderCheckState[index] = false;
                        break;
                    case EHuddleSectionAndOrder.PatientsWhoHaveNoEmailAddress:
                        SectionsAndOrderCheckState[index] = false;
                        break;
                    case EHuddleSectionAndOrder.PatientsWhoDoNotHave_PhoneNum:
                        SectionsAndOrderCheckState[index] = false;
                        break;
                    case EHuddleSectionAndOrder.PatientsWhoHaveNoInsurance:
                        SectionsAndOrderCheckState[index] = false;
                        break;
                    case EHuddleSectionAndOrder.PatientsWhoHaveAccountBalanceOver_Size:
                        SectionsAndOrderCheckState[index] = false;
                        break;
                    case EHuddleSectionAndOrder.PatientsWhoHaveFamilyPaymentAgreementPastDue:
                        SectionsAndOrderCheckState[index] = false;
                        break;
                    case EHuddleSectionAndOrder.PatientsWhoHaveGuarantorNoteInLedger:
                        SectionsAndOrderCheckState[index] = false;
                        break;
                    case EHuddleSectionAndOrder.PatientsWhoHaveSelectedBillingType:
                        SectionsAndOrderCheckState[index] = false;
                        break;
                }
            }

            ByEntryDate = true;

            AllDentists = true;
            AllHygienists = true;

            AllContinuingCareTypes = true;
            AllAppointmentTypes = true;
            AllPhoneNumberTypes = true;
            AllApptStatusesSelected = true;
            AllBillingTypes = true;

            // A value of 2 selects "months" for the birthday window; the consent and response
            // titles add one before the lookup, so the same 2 selects "years" for them.
            BirthdayType = 2;
            ResponseType = 2;
            ConsentDateType = 2;

            // Uses the same value that DefaultTheme's initializer sets.
            TodaysAppointments = 1;
        }

        #endregion
    }
}
