using System;
using System.Linq;
using Rallato.OptionProvider.Services;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.Common.ReportBase;
using Report.Common.Services;
using Report.ScheduleSummary;
using Report.ScheduleSummary.Data;
using Report.ScheduleSummary.Models;
using ReportRendering;
using Xunit;

namespace Report.ScheduleSummary.Tests
{
    // The Schedule Summary (257) as its report module joins it, from a provider's appointments and production
    // in the practice database to the HTML of its template (the filter window is WPF).
    public class ScheduleSummaryTests
    {
        [Fact]
        public void BookedTimeAppointmentsAndProductionAreSummarizedForTheProvider()
        {
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Clean()
                {
                    Sql("DELETE FROM admin.appt WHERE apptid BETWEEN 990257 AND 990259");
                    Sql("DELETE FROM admin.fullproclog WHERE guarid = 990257");
                    Sql("DELETE FROM admin.patient WHERE patid = 990257");
                    Sql("DELETE FROM admin.rsc WHERE rscid = 'T257'");
                    Sql("DELETE FROM admin.fulldef WHERE deftype = 9 AND defid = 257");
                }
                Clean();
                try
                {
                    Sql("INSERT INTO admin.rsc (rscid, rsctype, inactive, lastname, firstname) VALUES ('T257', 1, 0, 'Schedule', 'Sam')");
                    Sql("INSERT INTO admin.patient (patid, guarid, lastname, firstname, status, firstvisit) VALUES (990257, 990257, 'Booked', 'Bea', 1, ?)", new DateTime(2025, 3, 4));
                    Sql("INSERT INTO admin.appt (apptid, patid, provid, apptdate, timehr, timemin, apptlen, isnewpatient, status) VALUES (990257, 990257, 'T257', ?, 9, 0, 60, true, 0), (990258, 990257, 'T257', ?, 10, 0, 30, false, 0)",
                        new DateTime(2025, 3, 4), new DateTime(2025, 3, 6));
                    Sql("INSERT INTO admin.appt (apptid, patid, provid, apptdate, brokendate, timehr, timemin, apptlen, isnewpatient, status) VALUES (990259, 990257, 'T257', ?, ?, 11, 0, 30, false, 100)",
                        new DateTime(2025, 4, 1), new DateTime(2025, 3, 5));
                    Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, chartstatus, proclogclass, amt, procdate, createdate) VALUES (990257, 990257, 'T257', 102, 0, 300, ?, ?)",
                        new DateTime(2025, 3, 4), new DateTime(2025, 3, 4));
                    // A production adjustment: no adjustment is set up as production, so those whose description begins with "+" count.
                    Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (9, 257, '+Production bonus')");
                    Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, chartstatus, proclogclass, proccodeid, amt, procdate, createdate) VALUES (990257, 990257, 'T257', 90, 2, 257, 50, ?, ?)",
                        new DateTime(2025, 3, 5), new DateTime(2025, 3, 5));

                    var options = new ReportOptionsData
                    {
                        Providers = new[] { "T257" }, RangeStartDate = new DateTime(2025, 3, 3), RangeEndDate = new DateTime(2025, 3, 7),
                        UseProcedureDate = true, IsProviderSectionsIncluded = true, IsHelpTextIncluded = true, IsProductionAdjustmentsIncluded = true,
                    };
                    var unitOfWork = new UnitOfWork(connection);
                    var report = new ScheduleSummaryReport(options, unitOfWork, new INFOptionsProviderService(), new DailyScheduleService(), new DateService(), new ReportHeaderDirector(unitOfWork));

                    var data = (ReportData)report.Generate();

                    // The practice's default week (Monday to Friday, 8 hours a day) against 90 booked minutes; the appointment
                    // broken on the 5th counts as broken, not as booked time.
                    var provider = data.Appointments.First();
                    Assert.Equal("T257", provider.ProviderId);
                    Assert.Equal("40", provider.TotalHoursForAppointments);
                    Assert.Equal(new[] { "1", "30" }, new[] { provider.TotalScheduledHours, provider.TotalScheduledMinutes });
                    Assert.Equal("2", provider.TotalNumberOfAppointments);
                    Assert.Equal("1", provider.TotalBrokenAppointments);
                    Assert.Equal(350m.ToString("C"), provider.TotalProductionAmount);
                    Assert.Equal("ALL Report Providers", data.Appointments.Last().ProviderId);

                    var html = ReportHtml.Render(data, report.GetTemplate());
                    Assert.Contains("<h3>Schedule Summary</h3>", html);
                    Assert.Contains("1 h 30 min", html);
                }
                finally
                {
                    Clean();
                }
            }
        }
    }
}
