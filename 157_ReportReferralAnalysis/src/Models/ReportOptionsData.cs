/*
 * A flat, non-nullable set of options for the report query code, produced from a ReportTheme by
 * FromTheme. The referral dates and the three IsByReferral flags feed PatientReferralsPersistent,
 * which turns them into SQL placeholders and values. The flag names differ from the theme's, so
 * FromTheme is where the two sides are paired.
 */
#region Using Statements

using System;

#endregion

namespace Report.ReferralAnalysis.Models
{
    /// <summary>
    /// Represents the report options for an ReferralAnalysis report.
    /// </summary>
    public class ReportOptionsData
    {
        #region Public Properties

        /// <summary>
        /// The patient referral filter compares ReferralStartTime and ReferralEndTime with &gt;=
        /// and &lt;=, so both ends of the range are included.
        /// </summary>
        public DateTime ReferralStartTime { get; set; }

        public DateTime ReferralEndTime { get; set; }

        public DateTime TransactionStartTime { get; set; }

        public DateTime TransactionEndTime { get; set; }

        public bool UseProcedureDate { get; set; }

        public bool IsByReferralNonPersonIncluded { get; set; }

        public bool IsByReferralPersonIncluded { get; set; }

        public bool IsByReferralPatientIncluded { get; set; }

        public bool IsProductionAdjustmentIncluded { get; set; }

    public ReferralSort SortOrder { get; set; }

        public bool AreChartsIncluded { get; set; }

        #endregion

        #region Static Methods

        /// <summary>
        /// Needs a non-null theme, and each of the four nullable dates must have a value, or
        /// ArgumentNullException names the missing property. The initializers run in order, so a
        /// missing ReferralStartDate is reported before any other. AreOtherNonPersonIncluded maps
        /// to IsByReferralNonPersonIncluded, AreOtherPersonIncluded to IsByReferralPersonIncluded,
        /// and ArePatientsIncluded to IsByReferralPatientIncluded.
        /// </summary>
        public static ReportOptionsData FromTheme(ReportTheme theme)
        {
            var result = new ReportOptionsData
            {
                ReferralStartTime = theme.ReferralStartDate == null
                    ? throw new ArgumentNullException("ReferralStartDate") : theme.ReferralStartDate.Value,
                ReferralEndTime = theme.ReferralEndDate == null
                    ? throw new ArgumentNullException("ReferralEndDate") : theme.ReferralEndDate.Value,
                TransactionStartTime = theme.ProductionStartDate == null
                    ? throw new ArgumentNullException("ProductionStartDate") : theme.ProductionStartDate.Value,
                TransactionEndTime = theme.ProductionEndDate == null
                    ? throw new ArgumentNullException("ProductionEndDate") : theme.ProductionEndDate.Value,
                UseProcedureDate = theme.UseProcedureDate,
                IsByReferralNonPersonIncluded = theme.AreOtherNonPersonIncluded,
                IsByReferralPersonIncluded = theme.AreOtherPersonIncluded,
                IsByReferralPatientIncluded = theme.ArePatientsIncluded,
                IsProductionAdjustmentIncluded = theme.AreProductionAdjustmentsIncluded,
                AreChartsIncluded = theme.AreChartsIncluded,
                SortOrder = theme.ReferralSortBy
            };

            return result;
        }

        #endregion Static Methods
    }
}
