using System;
using System.Linq;
using Ninject;
using Ninject.Modules;
using Ninject.Parameters;
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.PracticeGoalsAnalysis.Models;
using ReportRendering;
using Xunit;

namespace Report.PracticeGoalsAnalysis.Tests
{
    // The Practice Goals Analysis (046) as its report module joins it (the kernel of ReportModule hands the
    // report its options, unit of work, option provider and goals analyzer), from the goals, production and
    // the practice's office hours in the practice database to the HTML of its template (the filter window is WPF).
    public class PracticeGoalsAnalysisTests
    {
        [Fact]
        public void ProductionWithChargeAdjustmentsIsComparedWithTheMonthGoal()
        {
            const int guarantor = 990046;
            const string provider = "T046";
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Clean()
                {
                    Sql("DELETE FROM admin.fullproclog WHERE guarid = ?", guarantor);
                    Sql("DELETE FROM admin.totals WHERE provid = ?", provider);
                    Sql("DELETE FROM admin.fulldef WHERE deftype = 9 AND defid IN (461, 462)");
                }
                void Row(EChartStatus status, EProcLogClass procLogClass, int defId, decimal amount, DateTime date) =>
                    Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, chartstatus, proclogclass, proccodeid, amt, procdate, createdate) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?)",
                        guarantor, guarantor, provider, (short)status, (short)procLogClass, defId, amount, date, date);
                Clean();
                try
                {
                    Sql("INSERT INTO admin.totals (totalstype, provid, yr, mon, begbalance) VALUES (10, ?, 2025, 3, 3100)", provider);
                    Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (9, 461, '+Production charge'), (9, 462, 'Courtesy credit')");
                    Row(EChartStatus.Completed, EProcLogClass.Procedure, 0, 200m, new DateTime(2025, 3, 3));
                    Row(EChartStatus.Completed, EProcLogClass.Procedure, 0, 300m, new DateTime(2025, 3, 4));
                    Row(EChartStatus.Financial, EProcLogClass.Adjustment, 461, 50m, new DateTime(2025, 3, 5));
                    Row(EChartStatus.Financial, EProcLogClass.Adjustment, 462, -20m, new DateTime(2025, 3, 6));
                    Row(EChartStatus.Completed, EProcLogClass.Procedure, 0, 999m, new DateTime(2025, 4, 2));

                    var options = new ReportOptionsData
                    {
                        SelectedProviders = { provider }, RangeStart = new DateTime(2025, 3, 1), RangeEnd = new DateTime(2025, 3, 31),
                        UseProcedureDate = true, IsProductionAdjustmentsIncluded = true, IsAnalysisByDayIncluded = true, IsAnalysisByMonthIncluded = true,
                        IsComparisonChartIncluded = true,
                    };
                    var module = (INinjectModule)Activator.CreateInstance(typeof(PracticeGoalsAnalysisReport).Assembly.GetType("Report.PracticeGoalsAnalysis.ReportModule"), true);
                    var report = new StandardKernel(module).Get<PracticeGoalsAnalysisReport>(new ConstructorArgument("options", options));

                    var data = (ReportData)report.Generate();

                    var providerData = data.PracticeGoalData.Single(p => p.Provider != "All Providers");
                    var month = providerData.Sections.Single(s => s.Name == "Month").Productions.Single();
                    Assert.Equal(550m, month.AmountValue);
                    Assert.Equal(3100m, Math.Round(month.GoalValue, 2));
                    var days = providerData.Sections.Single(s => s.Name == "Day").Productions;
                    Assert.Equal(50m, days.Single(d => d.Date == new DateTime(2025, 3, 5)).AmountValue);
                    Assert.Single(data.Charts);

                    var html = ReportHtml.Render(data, report.GetTemplate());
                    Assert.Contains("<h3>Practice Goals Analysis</h3>", html);
                    Assert.Contains(month.DateDisplay, html);
                }
                finally
                {
                    Clean();
                }
            }
        }

        // The filter's theme service (its FilterModule binds it) has the report's default theme, and a theme saved under a name is listed.
        [Fact]
        public void AFilterThemeSavedUnderANameIsListed()
        {
            string key = "PGA" + Guid.NewGuid().ToString("N").Substring(0, 12);
            try
            {
                new Rallato.ThemeEngine.ThemeManager(new Rallato.ThemeEngine.ThemeDataAccess(), key).SaveTheme(new ReportTheme("Base", null, Rallato.Common.Interfaces.Settings.EThemeType.StandardTheme), false, false);
                var themes = new Report.Common.Services.FilterThemeService<ReportTheme>(key);
                Assert.Equal(Rallato.Common.Interfaces.Settings.EThemeType.DefaultTheme, themes.Default.ThemeType);
                themes.Current = themes.Themes.Single(t => t.ThemeName == "Base");
                ReportTheme mine = (ReportTheme)themes.BuildFromCurrent();
                mine.IsComparisonChartIncluded = false;
                themes.Save(mine, "Mine");
                Assert.Contains(new Report.Common.Services.FilterThemeService<ReportTheme>(key).Themes, t => t.ThemeName == "Mine" && !((ReportTheme)t).IsComparisonChartIncluded);
            }
            finally
            {
                using (var connection = Manager.GetNewConnection())
                    connection.ExecuteSQLNonQuery("DELETE FROM admin.theme WHERE themekey = ?", new[] { new SPParamTuple("@k", key) });
            }
        }
    }
}
