/*
 * Task that builds settings bytes and a line description for a month-end close date.
 */
using System;

namespace Rallato.Common.RecurringTasks
{
    public interface IMonthEndRTask
    {
        bool GetMonthEndRunSettingsString(DateTime closeMonthDate, out byte[] settingsData, out string lineDescription);
    }
}
