using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rallato.Common.Repository;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.Common.Models;
using Report.Common.ReportBase;
using Report.InsurancePaymentSummary.Models;
using ReportRendering;
using Xunit;

namespace Report.InsurancePaymentSummary.Tests
{
    // The Insurance Payment Summary (234) as its report module joins it (the module's unit of work is internal:
    // it is made as the kernel makes it, on the connection), from the insurance payments of claims sent to
    // dental carriers to the HTML of its template (the filter window is WPF).
    public class InsurancePaymentSummaryTests
    {
        [Fact]
        public void InsurancePaymentsOfTheRangeAreSummarizedByCarrier()
        {
            WithPayments(connection =>
            {
                var options = Options();
                var unitOfWork = (IUnitOfWork)Activator.CreateInstance(typeof(InsurancePaymentSummaryReport).Assembly.GetType("Report.InsurancePaymentSummary.Data.UnitOfWork"), connection);
                var report = new InsurancePaymentSummaryReport(options, unitOfWork, new ReportHeaderDirector(unitOfWork));

                var data = (ReportData)report.Generate();

                // Enamel Life's first claim was first paid on the 4th, before the range: it is left out.
                Assert.Equal(new[] { "Gum Guard/ Plan C", "Tooth Mutual/ Plan A" }, data.Insurances.Select(i => i.DisplayName));
                var carrier = data.Insurances.Last();
                Assert.Equal(150m, carrier.PaidAmount);
                Assert.Equal(2, carrier.TotalOfPayments);
                Assert.Equal(0.75m, carrier.PercentagePaidValue);
                Assert.Equal("10", carrier.MinDayToPayDisplay);
                Assert.Equal("Dental Insurance Payment Summary", data.Header.Title);

                var html = ReportHtml.Render(data, report.GetTemplate());
                Assert.Contains("Tooth Mutual/ Plan A", html);
                Assert.Contains(150m.ToString("C"), html);
            });
        }

        [Fact]
        public void PartiallyPaidClaimsAndCarriersOutsideTheNameRangeAreLeftOut()
        {
            WithPayments(connection =>
            {
                var unitOfWork = (IUnitOfWork)Activator.CreateInstance(typeof(InsurancePaymentSummaryReport).Assembly.GetType("Report.InsurancePaymentSummary.Data.UnitOfWork"), connection);
                var byName = Options();
                byName.StartCarrier = "Gum";
                byName.EndCarrier = "Gum";
                var partialOut = Options();
                partialOut.IsPartiallyPaidClaimsExcluded = true;

                Assert.Equal(new[] { "Gum Guard/ Plan C" }, ((ReportData)new InsurancePaymentSummaryReport(byName, unitOfWork, new ReportHeaderDirector(unitOfWork)).Generate()).Insurances.Select(i => i.DisplayName));
                Assert.Equal(new[] { "Tooth Mutual/ Plan A" }, ((ReportData)new InsurancePaymentSummaryReport(partialOut, unitOfWork, new ReportHeaderDirector(unitOfWork)).Generate()).Insurances.Select(i => i.DisplayName));
            });
        }

        private static ReportOptionsData Options() => new ReportOptionsData
        {
            DateStart = new DateTime(2025, 3, 5), DateEnd = new DateTime(2025, 3, 31), UseDentalInsurancePlan = true, IsChartsIncluded = true,
            SelectedProviders = new List<Provider> { new Provider { Id = "T234" } }, SelectedBillingTypes = new List<BillingType> { new BillingType { Id = 3 } },
        };

        // Three dental carriers' claims sent in March 2025 and their insurance payments (negative ledger amounts).
        private static void WithPayments(Action<IConnection> test)
        {
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Clean()
                {
                    Sql("DELETE FROM admin.fullproclog WHERE guarid = 990234");
                    Sql("DELETE FROM admin.claim WHERE claimid BETWEEN 990234 AND 990236");
                    Sql("DELETE FROM admin.inscarrier WHERE insid BETWEEN 990234 AND 990236");
                    Sql("DELETE FROM admin.aging WHERE guarid = 990234");
                }
                Clean();
                try
                {
                    Sql("INSERT INTO admin.aging (guarid, billingtype) VALUES (990234, 3)");
                    Sql("INSERT INTO admin.inscarrier (insid, insflag, insconame, groupname) VALUES (990234, 0, 'Tooth Mutual', 'Plan A'), (990235, 0, 'Enamel Life', 'Plan B'), (990236, 0, 'Gum Guard', 'Plan C')");
                    Sql("INSERT INTO admin.claim (claimid, insid, guarid, renderprovid, datesent, totalbilled, partialpaidflag, instype) VALUES (990234, 990234, 990234, 'T234', ?, 200, false, 1), (990235, 990235, 990234, 'T234', ?, 100, false, 1), (990236, 990236, 990234, 'T234', ?, 80, true, 1)",
                        new DateTime(2025, 3, 1), new DateTime(2025, 3, 2), new DateTime(2025, 3, 2));
                    foreach (var (claim, amount, day, check) in new[] { (990234, -120m, 11, "1001"), (990234, -30m, 21, "1002"), (990235, -50m, 6, "2001"), (990235, -10m, 4, "1999"), (990236, -40m, 9, "3001") })
                        Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, claimid, chartstatus, proclogclass, amt, procdate, authstatus, checknum, surfacestring) VALUES (990234, 990234, 'T234', ?, 90, 3, ?, ?, 0, ?, ?)",
                            claim, amount, new DateTime(2025, 3, day), check, Encoding.ASCII.GetBytes("Payment\0\0"));
                    test(connection);
                }
                finally
                {
                    Clean();
                }
            }
        }
    }
}
