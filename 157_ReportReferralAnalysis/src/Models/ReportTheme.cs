/*
 * Stores the referral analysis filter choices as a theme. It holds two date ranges, each kept both
 * as explicit dates and as a preset, plus the source, adjustment, chart and sort flags. The
 * explicit dates are left out of Newtonsoft JSON and data-contract serialization, and OnLoad
 * refills them. OnSave resets one representation of each range, chosen by that range's manual
 * flag.
 */
#region Using Statements

using Rallato.Common.Helpers;
using Rallato.Common.Interfaces.Settings;
using Rallato.Common.Properties;
using Newtonsoft.Json;
using Report.Common.Models;
using Report.Common.Services;
using System;
using System.Runtime.Serialization;

#endregion

namespace Report.ReferralAnalysis.Models
{
    /// <summary>
    /// Represents the theme for an ReferralAnalysis report.
    /// </summary>
    public class ReportTheme : ReportThemeBase
    {
        #region Public Properties

        /// <summary>
        /// Left out of JSON and data-contract serialization. FromTheme throws if this or any of the
        /// other three date properties is null.
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime? ReferralStartDate { get; set; }

        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime? ReferralEndDate { get; set; }

        /// <summary>
        /// OnSave resets ReferralDateRange to PreviousMonth when this is true, and resets the
        /// explicit referral dates when it is false.
        /// </summary>
        public bool ReferralUseManualRange { get; set; }

        public FilterDateRange ReferralDateRange { get; set; }


        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime? ProductionStartDate { get; set; }

        [JsonIgnore]
        [IgnoreDataMember]
        public DateTime? ProductionEndDate { get; set; }

        public bool ProductionUseManualRange { get; set; }

        public FilterDateRange ProductionDateRange { get; set; }

        public bool UseProcedureDate { get; set; }




        public bool AreOtherNonPersonIncluded { get; set; }
        public bool AreOtherPersonIncluded { get; set; }
        public bool ArePatientsIncluded { get; set; }
        public bool AreProductionAdjustmentsIncluded { get; set; }
        public bool AreChartsIncluded { get; set; }
        public ReferralSort ReferralSortBy { get; set; }
        #endregion

        #region Default Constructor

        /// <summary>
        /// The default theme is named from resources and is of the DefaultTheme type.
        /// </summary>
        public ReportTheme() : this(Common.Properties.Resources.ThemeDefault, Common.Properties.Resources.ThemeDefault,
            EThemeType.DefaultTheme) { }

        #endregion
        /// <summary>
        /// Starts both ranges on the PreviousMonth preset, with dates from PrevMonthStart and
        /// PrevMonthEnd, sorts by Name and turns every include flag on. Both manual-range flags and
        /// UseProcedureDate stay false.
        /// </summary>
        public ReportTheme(string name, string displayName, EThemeType type)
        {
            ThemeName = name;
            ThemeType = type;
            DisplayName = displayName;
            ReferralStartDate = DateTime.Today.PrevMonthStart();
            ReferralEndDate = DateTime.Today.PrevMonthEnd();
            ReferralDateRange = FilterDateRange.PreviousMonth;

            ProductionStartDate = DateTime.Today.PrevMonthStart();
            ProductionEndDate = DateTime.Today.PrevMonthEnd();
            ProductionDateRange = FilterDateRange.PreviousMonth;

            ReferralSortBy = ReferralSort.Name;

            AreOtherNonPersonIncluded = true;
            AreOtherPersonIncluded = true;
            ArePatientsIncluded = true;
            AreProductionAdjustmentsIncluded = true;
            AreChartsIncluded = true;
        }

        #region Public Methods

        /// <summary>
        /// Returns a new default-named theme on each call, so changing one result does not affect
        /// another.
        /// </summary>
        public override IThemeEngineTheme GetDefaultTheme()
        {
            return new ReportTheme();
        }

        #endregion

        #region Serialization Handlers

        /// <summary>
        /// Runs the base save step first. Then, for each range, it resets the representation its
        /// manual flag does not select: with a manual range the preset goes back to PreviousMonth;
        /// otherwise the dates go back to the previous month's bounds.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();

            if (ProductionUseManualRange)
            {
                ProductionDateRange = FilterDateRange.PreviousMonth;
            }
            else
            {
                ProductionStartDate = DateTime.Today.PrevMonthStart();
                ProductionEndDate = DateTime.Today.PrevMonthEnd();
            }

            if (ReferralUseManualRange)
            {
                ReferralDateRange = FilterDateRange.PreviousMonth;
            }
            else
            {
                ReferralStartDate = DateTime.Today.PrevMonthStart();
                ReferralEndDate = DateTime.Today.PrevMonthEnd();
            }
        }

        /// <summary>
        /// Only a theme whose BasedOn is null gets its dates reset to the previous month; otherwise
        /// they are left as they are. FromTheme still needs all four to be set.
        /// </summary>
        public override void OnLoad()
        {
            if (BasedOn == null)
            {
                ReferralStartDate = DateTime.Today.PrevMonthStart();
                ReferralEndDate = DateTime.Today.PrevMonthEnd();

                ProductionStartDate = DateTime.Today.PrevMonthStart();
                ProductionEndDate = DateTime.Today.PrevMonthEnd();
            }
        }

        #endregion Serialization Handlers
    }
}
