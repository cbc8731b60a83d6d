using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common;
using Rallato.Common.Progress;
using Rallato.Office.API.InactivateProvider;
using Rallato.Office.API.InactivateProvider.Actions;
using Rallato.Office.API.InactivateProvider.Models;
using Rallato.PORep.Practice;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace Rallato.Office.API.Tests
{
    // Provider inactivation (262) as its wizard runs it: the inactivator reads the practice's providers
    // and the provider's records, and its commit moves the patients, appointments and settings to the
    // replacement, inactivates the provider, writes the audit entry and queues the audit report.
    public class InactivateProviderTests
    {
        public class AuditText
        {
            [Rallato.Persist.ColumnMapping("text")]
            public string Text { get; set; }
        }

        [Fact]
        public void InactivationMovesThePatientsToTheReplacementAndInactivatesTheProvider()
        {
            const string provider = "T262", replacement = "R262";
            const int patient = 990262;
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Clean()
                {
                    Sql("DELETE FROM admin.patient WHERE patid = ?", patient);
                    Sql("DELETE FROM admin.rsc WHERE rscid IN (?, ?)", provider, replacement);
                    Sql("DELETE FROM admin.provider_view WHERE provid IN (?, ?)", provider, replacement);
                    Sql("DELETE FROM admin.totals WHERE provid IN (?, ?)", provider, replacement);
                    OfficeReportsTests.RemoveTestPractice(connection);
                    Sql("DELETE FROM admin.proclog3 WHERE audittype = 15 AND encode(data, 'escape') LIKE ?", provider + replacement + "%");
                }
                Clean();
                int lastReport = OfficeReportsTests.LastReportId(connection);
                try
                {
                    OfficeReportsTests.EnsurePractice(connection);
                    Sql("INSERT INTO admin.rsc (rscid, rsctype, inactive, lastname, firstname) VALUES (?, 1, 0, 'Leaving', 'Lee'), (?, 1, 0, 'Staying', 'Sam')", provider, replacement);
                    Sql("INSERT INTO admin.provider_view (provid, provtype, inactive, lastname, firstname) VALUES (?, 1, false, 'Leaving', 'Lee'), (?, 1, false, 'Staying', 'Sam')", provider, replacement);
                    // Each provider's current totals (totalstype 0, month and year 0): one patient each.
                    Sql("INSERT INTO admin.totals (provid, totalstype, mon, yr, totalpatcount, activepatcount) VALUES (?, 0, 0, 0, 1, 1), (?, 0, 0, 0, 1, 1)", provider, replacement);
                    Sql("INSERT INTO admin.patient (patid, guarid, lastname, firstname, status, provid1, provid2) VALUES (?, ?, 'Inacttest', 'Ina', 1, ?, ?)", patient, patient, provider, provider);

                    // The users cache of this process was read before the providers were added.
                    Rallato.POAssist.RallatoSysCache.Users.Refresh();
                    var inactivator = new ProviderInactivator(provider, replacement);
                    var context = inactivator.GetInactivationContext();
                    Assert.Equal(provider, context.Provider.Id);
                    inactivator.Inactivate();

                    var moved = new Rallato.PORep.FamilyFile.PatientRecord();
                    Assert.True(moved.Load(patient, connection));
                    Assert.Equal(replacement, moved.PrimProviderId.Trim());
                    Assert.Equal(replacement, moved.SecProviderId.Trim());
                    Assert.True(new Rallato.PORep.Practice.ProviderRecord(provider, connection).Inactive);
                    // The audit entry names both providers and lists the patient that moved.
                    var audit = connection.ExecuteSQLQuerySelect<AuditText>("SELECT encode(data, 'escape') AS text FROM admin.proclog3 WHERE audittype = 15 AND encode(data, 'escape') LIKE ?",
                        new SPParamTuple("@p0", provider + replacement + "%")).Single();
                    Assert.Contains("Inacttest, Ina", audit.Text);
                    // The provider/staff audit trail report of the inactivation waits in the batch.
                    Assert.Contains(OfficeReportsTests.ReportsSince(connection, lastReport), r => r.Rptname == "Prov Staff Audit");
                }
                finally
                {
                    Clean();
                    OfficeReportsTests.RemoveReportsSince(connection, lastReport);
                }
            }
        }

        // The practice's options kept in memory, behind the suite's own option layer.
        class MemoryOptions : Rallato.OptionProvider.Services.OptionsProviderService
        {
            readonly Dictionary<string, string> values = new Dictionary<string, string>();
            protected override string GetOptionValue(string optionsection, string optionkey, string defaultValue) => values.TryGetValue(optionkey, out var value) ? value : defaultValue;
            protected override bool SetOptionValue(string optionsection, string optionkey, string value) { values[optionkey] = value; return true; }
        }

        class ClaimProviderStep : ReplaceDefaultInsuranceClaimProviderCommand
        {
            public ClaimProviderStep(IOptionsProviderService options) : base(null, null, null, options) { }
            public bool Replace(OptionKey key, Provider provider, Provider replacement) => ReplaceDefaultInsuranceClaimProvider(key, provider, replacement);
        }

        [Fact]
        public void ASecondaryProviderNamedAsDefaultClaimProviderIsReplaced()
        {
            Provider Secondary(string id) => new Provider(new ProviderRecord { ProviderId = id, Type = (EResourceType)EProviderType.SecondaryProvider });
            var options = new MemoryOptions();
            options.SetOptionValue(OptionKey.DefaultClaimRenderingProviderID, "H262");

            Assert.True(new ClaimProviderStep(options).Replace(OptionKey.DefaultClaimRenderingProviderID, Secondary("H262"), Secondary("K262")));
            Assert.Equal("K262", options.GetOptionValue(OptionKey.DefaultClaimRenderingProviderID, string.Empty));
        }

        [Fact]
        public void AnAppointmentWithAShortCustomStatusIsLoadedForTheProvider()
        {
            const string provider = "S262";
            const int appointment = 990262, status = 226;
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Clean()
                {
                    Sql("DELETE FROM admin.appt WHERE apptid = ?", appointment);
                    Sql("DELETE FROM admin.fulldef WHERE deftype = 7 AND defid = ?", status);
                }
                Clean();
                try
                {
                    // A custom appointment status (RsStatus definition) whose description is under ten characters.
                    Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (7, ?, '^Here')", status);
                    Sql("INSERT INTO admin.appt (apptid, provid, status, apptdate, timehr, timemin, apptlen, timeblock) VALUES (?, ?, ?, CURRENT_DATE, 9, 0, 30, 1)", appointment, provider, status);

                    var loaded = new Rallato.Office.API.InactivateProvider.Data.AppointmentRepository(connection).LoadByProviderId(provider).Single();
                    Assert.Equal("Here", loaded.StatusString);
                }
                finally
                {
                    Clean();
                }
            }
        }

        [Fact]
        public void FutureGoalsAreLoadedInTheInactivationsTransaction()
        {
            const string provider = "G262";
            int nextYear = DateTime.Now.Year + 1;
            // The inactivation's connection, in its transaction; disposing it rolls the goals back.
            using (var connection = Manager.GetNewConnection())
            {
                connection.BeginTransaction();
                connection.ExecuteSQLNonQuery("INSERT INTO admin.totals (provid, totalstype, yr, mon) VALUES (?, 10, ?, 3), (?, 10, ?, 4)",
                    new SPParamTuple("@p0", provider), new SPParamTuple("@p1", nextYear), new SPParamTuple("@p2", provider), new SPParamTuple("@p3", nextYear));

                var goals = new Rallato.Office.API.InactivateProvider.Data.GoalRepository(connection).LoadForFutureMonths(provider);
                Assert.Equal(new[] { 3, 4 }, goals.Select(g => (int)g.Month).OrderBy(m => m));
            }
        }
    }
}
