using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Report.Common.Models;
using Report.Common.Services;
using Rallato.Common.Repository;
using Report.DailyProviderTransactions.Models;
using ReportRendering;
using Xunit;

namespace Report.DailyProviderTransactions.Tests
{
    // The Daily Provider Transactions (200) as its report module joins it, on the day's ledger and
    // appointments of the practice database (the filter window is WPF).
    public class DailyProviderTransactionsTests : IDisposable
    {
        private const int Guarantor = 990200, Child = 990201, Address = 990200, Code = 990200;
        private const string ProviderId = "T200";
        private static readonly DateTime Day = new DateTime(2025, 7, 14);
        private readonly Connection _connection = Manager.GetNewConnection();

        public DailyProviderTransactionsTests()
        {
            Clean();
            Sql("INSERT INTO admin.rsc (rscid, rsctype, inactive, lastname, firstname) VALUES (?, 1, 0, 'Daily', 'Dora')", ProviderId);
            Sql("INSERT INTO admin.aging (guarid, billingtype) VALUES (?, 3)", Guarantor);
            Sql("INSERT INTO admin.address (addrid, phone) VALUES (?, '5559876543')", Address);
            Sql("INSERT INTO admin.patient (patid, guarid, lastname, firstname, status, addrid, firstvisit, privacyflags, priminsuredid) VALUES (?, ?, 'Dayton', 'Dale', 1, ?, ?, 0, 5), (?, ?, 'Dayton', 'Dina', 1, ?, ?, 1, 0)",
                Guarantor, Guarantor, Address, Day, Child, Guarantor, Address, new DateTime(2020, 1, 1));
            Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript, treatmentarea) VALUES (?, 'T0120', 'Periodic exam', 1)", Code);
            Sql("INSERT INTO admin.fullproclog (guarid, patid, provid, chartstatus, proclogclass, amt, proccodeid, procdate, createdate, surfm) VALUES (?, ?, ?, ?, ?, 150, ?, ?, ?, 0), (?, ?, ?, ?, ?, -40, ?, ?, ?, 0)",
                Guarantor, Guarantor, ProviderId, (short)EChartStatus.Completed, (short)EProcLogClass.Procedure, Code, Day, Day,
                Guarantor, Guarantor, ProviderId, (short)EChartStatus.Financial, (short)EProcLogClass.Payment, Child, Day, Day);
            Sql("INSERT INTO admin.appt (apptid, patid, provid, apptdate, timehr, timemin, apptbrokenclass, patname) VALUES (?, ?, ?, ?, 9, 30, 0, 'Dayton, Dale'), (?, ?, ?, ?, 10, 0, 1, 'Dayton, Dina'), (?, ?, ?, ?, 8, 0, 0, 'Dayton, Dale')",
                Guarantor, Guarantor, ProviderId, Day, Child, Child, ProviderId, Day, Guarantor + 2, Guarantor, ProviderId, Day.AddDays(7));
        }

        private ReportOptionsData Options() => new ReportOptionsData
        {
            SelectedProviders = new List<Provider> { new Provider(ProviderId) }, SelectedBillingTypes = new List<BillingType> { new BillingType { Id = 3 } },
            TransactionsDate = Day, UseProcedureDate = true, IsProviderTotalsIncluded = true, IsPatientPhoneIncluded = true,
        };

        [Fact]
        public void PatientOverviewListsTheDaysAppointmentsWithTheirProceduresAndPayments()
        {
            var report = new PatientOverviewReport(Options(), NewUnitOfWork());

            var data = (PatientOverviewReportData)report.Generate();

            var patient = data.Providers.Single().Patients.Single();
            Assert.Equal(new DateTime(1, 1, 1, 9, 30, 0).ToString("t"), patient.DisplayTime);
            Assert.True(patient.IsProcedure);
            Assert.True(patient.IsPayment);
            Assert.True(patient.AnyInsurance);
            Assert.Equal(Day.AddDays(7).ToString("d"), patient.NextAppointment);
            Assert.Contains("Dayton", ReportHtml.Render(data, report.GetTemplate()));
        }

        [Fact]
        public void DailyTransactionsTotalTheProvidersLedgerAndWriteTheirAuditLine()
        {
            var unitOfWork = NewUnitOfWork();
            var report = new DailyProviderTransactionsReport(Options(), new AuditService(_connection, unitOfWork), unitOfWork);

            long audits = AuditLines();
            var data = (DailyProviderTransactionsReportData)report.Generate();

            Assert.True(data.IsAnyTransactions);
            Assert.Contains("Dayton", ReportHtml.Render(data, report.GetTemplate()));
            Assert.Equal(audits + 1, AuditLines());
        }

        private long AuditLines() => Convert.ToInt64(_connection.ExecuteSQLScalarQuery("SELECT COUNT(*) FROM admin.proclog3 WHERE audittype = ?",
            new SPParamTuple("@type", (int)Rallato.Common.EAuditType.AuditTypeGenByDaySheet)));

        // The report module's unit of work (internal to the plug-in) on the test's connection.
        private IUnitOfWork NewUnitOfWork() =>
            (IUnitOfWork)Activator.CreateInstance(typeof(PatientOverviewReport).Assembly.GetType("Report.DailyProviderTransactions.Data.UnitOfWork"), _connection);

        private void Sql(string text, params object[] values) =>
            _connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());

        private void Clean()
        {
            Sql("DELETE FROM admin.fullproclog WHERE guarid = ?", Guarantor);
            Sql("DELETE FROM admin.appt WHERE provid = ?", ProviderId);
            Sql("DELETE FROM admin.patient WHERE patid IN (?, ?)", Guarantor, Child);
            Sql("DELETE FROM admin.address WHERE addrid = ?", Address);
            Sql("DELETE FROM admin.aging WHERE guarid = ?", Guarantor);
            Sql("DELETE FROM admin.proccode WHERE proccodeid = ?", Code);
            Sql("DELETE FROM admin.rsc WHERE rscid = ?", ProviderId);
        }

        public void Dispose()
        {
            Clean();
            _connection.Dispose();
        }
    }
}
