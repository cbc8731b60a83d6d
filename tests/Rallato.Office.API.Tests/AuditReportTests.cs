using System.Linq;
using Rallato.Common.RecurringTasks;
using Rallato.Office.API.AuditReport;
using Rallato.Persist.Core;
using Xunit;

namespace Rallato.Office.API.Tests
{
    // The audit trail reports (262) as 278_interop starts them: the report window's OK queues the report
    // request in the batch and the launch returns its id.
    public class AuditReportTests
    {
        [Fact]
        public void StandardAuditReportQueuesTheAuditTrailForAllUsers()
        {
            using (var con = Manager.GetNewConnection())
            {
                int last = OfficeReportsTests.LastReportId(con);
                try
                {
                    // The user picks the last week up to today and leaves all users and categories checked.
                    OfficeReportsTests.PressWhenShown<StandardAuditReportForm>("_okayButton", form =>
                    {
                        var dates = OfficeReportsTests.Field<Rallato.Controls.Core.Range.RelativeOrAbsoluteDateRangeControl>(form, "_relativeDateRangeOrSpecficDateControl");
                        dates.FromDateOption = EDateOption.Ago;
                        dates.FromUnitValue = 1;
                        dates.FromRelativeDateOffset = ERelativeDateOffset.Weeks;
                        dates.ToDateOption = EDateOption.On;
                    });
                    int reportId = AuditReportController.LaunchStandardReport();

                    var queued = OfficeReportsTests.ReportsSince(con, last).Single();
                    Assert.Equal(reportId, queued.Rptid);
                    Assert.Equal("AUDIT.rtc", queued.Rptname);
                    Assert.Equal("Audit Trail Report", queued.Descript);
                    var doda = queued.GetCopyOfDodaRec();
                    var today = Connection.GetTheServerTime().Date;
                    Assert.Equal(Rallato.PORep.RALLATODateConverter.ToRallatoDate(today.AddDays(-7)), doda.Date_Start);
                    Assert.Equal(Rallato.PORep.RALLATODateConverter.ToRallatoDate(today), doda.Date_End);
                }
                finally
                {
                    OfficeReportsTests.RemoveReportsSince(con, last);
                }
            }
        }
    }
}
