/*
 * A payment date filter that holds a preset FilterDateRange, a manual-range flag and optional
 * start and end dates.
 */
using System;

using Rallato.Common.Interfaces.Settings;

using Report.Common.Models;


namespace Report.Common.Services
{
    public interface ISelectPaymentsDateAwareTheme : IThemeEngineTheme, ITheme
    {
        bool UseManualRange { get; }
        FilterDateRange DateRange { get; }
        DateTime? RangeStartDate { get; }

        DateTime? RangeEndDate { get; }
    }
}
