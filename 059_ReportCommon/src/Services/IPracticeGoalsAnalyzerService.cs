/*
 * Returns goal variance amounts keyed first by string and then by date, computed from options,
 * production items and week schedules.
 */
using System;
using System.Collections.Generic;
using Report.Common.Models;


namespace Report.Common.Services
{
    public interface IPracticeGoalsAnalyzerService
    {
        Dictionary<string, Dictionary<DateTime, GoalVarianceAmount>> AnalyzePracticeGoals(
            PracticeGoalsAnalyzerOptions options, IEnumerable<IProduction> transactions, IEnumerable<WeekSchedule> schedules);
    }
}
