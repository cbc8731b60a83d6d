using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Office.API.Managers;
using Rallato.PORep.Finance;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace Rallato.Office.API.Tests
{
    // The "Recalculate Totals" recurring task (262): a provider's running totals come back as the sums of
    // this month's and this year's ledger rows; a closed month's row and last year's rows are left out.
    public class TotalsRecalcTests
    {
        [Fact]
        public void RunningTotalsAreRecomputedFromTheLedger()
        {
            const string provider = "TR62";
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Clean()
                {
                    Sql("DELETE FROM admin.totals WHERE provid = ?", provider);
                    Sql("DELETE FROM admin.fullproclog WHERE provid = ?", provider);
                    Sql("DELETE FROM admin.adjustment_view WHERE provid = ?", provider);
                }
                Clean();
                try
                {
                    DateTime today = DateTime.Today;
                    Sql("INSERT INTO admin.totals (totalstype, yr, mon, provid, totalcharges, payments, paymentsytd, paymentsadj) VALUES (0, 0, 0, ?, 999, 999, 999, 999)", provider);
                    Sql("INSERT INTO admin.totals (totalstype, yr, mon, provid, payments) VALUES (1, 2020, 1, ?, 5)", provider);
                    // A completed procedure and a payment today, a payment of last year, a credit adjustment today.
                    Sql("INSERT INTO admin.fullproclog (procid, provid, procdate, amt, chartstatus, proclogclass) VALUES (962601, ?, ?, 120, 102, 9), (962602, ?, ?, -40, 90, 1), (962603, ?, ?, -999, 90, 1)",
                        provider, today, provider, today, provider, today.AddYears(-1));
                    Sql("INSERT INTO admin.adjustment_view (adjustmentid, provid, adjustmentdate, amt) VALUES (962604, ?, ?, -15)", provider, today);

                    var log = new List<string>();
                    Assert.True(new TotalsRecalcManager().ProcessTask(null, (level, text) => log.Add(text), () => { }));
                    Assert.Contains(log, l => l.StartsWith("Recalculated"));

                    var running = new TotalsRecord();
                    Assert.True(running.Load<TotalsRecord>((short)0, (short)0, (short)0, provider));
                    Assert.Equal(new[] { 120m, 120m, -40m, -40m, -15m, 0m },
                        new[] { running.TotalCharges, running.TotalChargesYTD, running.GuarantorPayments, running.GuarantorPaymentsYTD, running.AdjPmt, running.AdjCharges });
                    var closed = new TotalsRecord();
                    Assert.True(closed.Load<TotalsRecord>((short)1, (short)1, (short)2020, provider));
                    Assert.Equal(5m, closed.GuarantorPayments);
                }
                finally
                {
                    Clean();
                }
            }
        }
    }
}
