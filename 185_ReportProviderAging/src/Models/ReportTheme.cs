/*
 * Holds the saved options a user picks for this report and keeps the date choice consistent across
 * save and load. Both dates are excluded from JSON, so on load ManualDate is reset to today when
 * BasedOn is null. On save, only the chosen date mode keeps its value and the other returns to its
 * default.
 */
using System;
using Rallato.Common.Helpers;

using Rallato.Common.Interfaces.Settings;

using Newtonsoft.Json;

using Report.Common.Models;
using Report.Common.Services;

namespace Report.ProviderAging.Models
{
    /// <summary>
    /// Class describes a report theme (report options)
    /// for every report user will create.
    /// </summary>
    public class ReportTheme : ReportThemeBase
    {
        public ReportTheme()
        {
            // New themes filter by procedure date and start with a manual date of today.
            UseProcedureDate = true; 
            SelectedDate = _selectedDateDefault;
            ManualDate = _manualDateDefault.Invoke();
        }

        #region Properties.

        public byte[] BillingTypes { get; set; }

        public string[] Providers { get; set; }
        
        public bool HideInactive { get; set; }

        public bool IsGuarantorNoteIncluded { get; set; }

        public bool IsDataFileGenerationRequired { get; set; }

        public bool IsGroupingByProviderEnabled { get; set; }
        
        public bool AreBalancesIncludedByPatient { get; set; }
        
        /// <summary>
        /// Not stored: selecting by guarantor is simply the opposite of including balances by
        /// patient.
        /// </summary>
        public bool IsGuarantorSelection => !AreBalancesIncludedByPatient;

        public string StartPatient { get; set; }

        public string EndPatient { get; set; }

        public bool UseProcedureDate { get; set; }

        public bool UseManualDate { get; set; }

        public FilterDate SelectedDate { get; set; }

        [JsonIgnore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public DateTime Date { get; set; }
        
        [JsonIgnore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public DateTime? ManualDate { get; set; }

        #endregion

        #region Fields.

        private readonly FilterDate _selectedDateDefault;

        /// <summary>
        /// Invoked at each use, so the default is the current day at the moment of use, not at
        /// construction.
        /// </summary>
        private readonly Func<DateTime> _manualDateDefault = () => DateTime.Today;
        #endregion

        #region Methods.

        public override IThemeEngineTheme GetDefaultTheme()
        {
            return new ReportTheme();
        } // GetDefaultTheme()

        #region Overriders.

        public override void OnSave()
        {
            // Only the active date mode is kept: with a manual date the selected filter date
            // resets, and otherwise the manual date resets to today.
            if (UseManualDate)
            {
#pragma warning disable MS3003 // ThemePropertyAssignment shall not be used.
                SelectedDate = _selectedDateDefault;
#pragma warning restore MS3003 // ThemePropertyAssignment shall not be used.
            }
            else
            {
#pragma warning disable MS3003 // ThemePropertyAssignment shall not be used.
                ManualDate = _manualDateDefault.Invoke();
#pragma warning restore MS3003 // ThemePropertyAssignment shall not be used.
            }
        } // OnSave()

        public override void OnLoad()
        {
            if (BasedOn == null)
            {
#pragma warning disable MS3003 // ThemePropertyAssignment shall not be used.
                ManualDate = _manualDateDefault.Invoke();
#pragma warning restore MS3003 // ThemePropertyAssignment shall not be used.
            }
        } // OnLoad()

        #endregion

        #endregion
    }
}
