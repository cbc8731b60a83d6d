/*
 * Defines the settings of a new-patient summary report theme, adding subtotal, chart and
 * patient-sort options to the inherited theme settings, with an enum listing the sort choices and
 * their labels.
 */
#region

using Rallato.Common.Interfaces.Settings;
using Report.Common.Services;

#endregion

namespace Report.NewPatientSummary.Models
{
    public interface IReportTheme : IProvidersAwareTheme,
        IThemeEngineTheme,
        ITheme,
        IBillingTypesAwareTheme,
        ISelectPaymentsDateAwareTheme
    {
        bool IsSubtotalIncluded { get; set; }
        bool AreChartsIncluded { get; set; }
        PatientSortRange PatientSortRange { get; set; }
    }

    public enum PatientSortRange
    {
        [System.ComponentModel.Description("Referred By")] ReferredBy = 0,
        [System.ComponentModel.Description("Primary Provider")]
        PrimaryProvider = 1,
        /// <summary>
        /// Unlike the other members, ZipCode uses a Rallato Description attribute that takes two
        /// labels.
        /// </summary>
        [Rallato.Common.Attributes.Description("Zip Code", "Postal Code")]
        ZipCode = 2
    }
}
