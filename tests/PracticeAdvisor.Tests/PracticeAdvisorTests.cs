using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.ReportBase;
using Rallato.Shared.Nondb;
using Xunit;

namespace RptPracticeDiagnostic.Tests
{
    /// <summary>
    /// A dentist with one patient who this month had a $200 procedure, paid $50 at the desk (an
    /// over-the-counter payment type) and $30 by cheque, and whose insurance paid $100; last month
    /// the patient paid $40. On the practice database stand-in (db/setup.sh must have run; needs a
    /// display). The report's data is loaded as the report runner (152) loads it, from the suite's
    /// own data folder (General\CommonPath is the suite's folder, where 169's default benchmarks
    /// ship, whatever an earlier test left there; put back afterwards).
    /// </summary>
    public class AdvisorFixture : IDisposable
    {
        private readonly string oldCommon = RegFuncs.GetAppSettingsString("General", "CommonPath", null);
        public readonly int Id = new Random().Next(100000, 900000);
        public string Provider => "A" + Id;
        public readonly DatabaseData Data;
        private readonly string oldOccTypes;

        public static void Sql(string statement, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(statement, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
        }

        public AdvisorFixture()
        {
            RegFuncs.WriteAppSettings("General", "CommonPath", AppDomain.CurrentDomain.BaseDirectory);
            DateTime firstOfMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            string today = DateTime.Today.ToString("yyyy-MM-dd"), lastMonth = firstOfMonth.AddMonths(-1).AddDays(9).ToString("yyyy-MM-dd");
            oldOccTypes = RegFuncs.GetInfString("PRAC_DIAGNOSTIC", "OCCTYPES", "");
            RegFuncs.WriteInfString("PRAC_DIAGNOSTIC", "OCCTYPES", "201");
            Sql("INSERT INTO admin.rsc (rscid, rsctype, inactive, firstname, lastname) VALUES (?, 1, 0, 'Ada', 'Advisor')", Provider);
            Sql("INSERT INTO admin.provider_view (provid, provtype, provclass, lastname, firstname, inactive) VALUES (?, 1, 0, 'Advisor', 'Ada', false)", Provider);
            Sql("INSERT INTO admin.patient (patid, guarid, lastname, firstname, isguar, status, provid1, birthdate, firstvisit) VALUES " +
                "(?, ?, 'Advisee', 'Pat', true, 1, ?, '1980-05-02', ?)", Id, Id, Provider, today);
            Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript, treatmentarea, addtlcodesflag) VALUES (?, 'D2140', 'Amalgam', 1, 0)", Id);
            Sql("INSERT INTO admin.fullproclog (procid, patid, guarid, procdate, createdate, provid, amt, proclogclass, chartstatus, proclogorder, proccodeid) VALUES " +
                "(?, ?, ?, ?, ?, ?, 200, 0, 102, 0, ?), " +
                "(?, ?, ?, ?, ?, ?, -50, 1, 90, 201, 0), " +
                "(?, ?, ?, ?, ?, ?, -30, 1, 90, 202, 0), " +
                "(?, ?, ?, ?, ?, ?, -40, 1, 90, 201, 0)",
                Id, Id, Id, today, today, Provider, Id,
                Id + 1, Id, Id, today, today, Provider,
                Id + 2, Id, Id, today, today, Provider,
                Id + 3, Id, Id, lastMonth, lastMonth, Provider);
            Sql("INSERT INTO admin.inspayment_view (paymentid, patid, guarid, paymentdate, createdate, provid, amt) VALUES (?, ?, ?, ?, ?, ?, -100)", Id + 4, Id, Id, today, today, Provider);

            Data = new DatabaseData();
            Data.LoadDialogData();
            Data.InitStructuresAndDates(Options());
            using (var status = new ReportStatusForm())
                Assert.True(Data.LoadDatabaseData(status));
        }

        /// <summary>The report's default options, as of today, for the fixture's dentist only.</summary>
        public KPIOption Options()
        {
            var options = (KPIOption)((ICloneable)KPISettingManager.TheInstance.CurrentTheme).Clone();
            options.SpecificDay = DateTime.Today;
            options.ByEntryDate = true;
            options.ByFiscalYear = false;
            options.AllDentists = false;
            options.DentistsSelected = new List<string> { Provider };
            options.AllDentistIDs = new List<string> { Provider };
            options.AllHygienists = false;
            options.HygienistsSelected = new List<string>();
            options.AllHygienistIDs = new List<string>();
            options.AllBillingTypes = true;
            options.AllBillingTypeIDs = new List<int>();
            options.BillingTypesSelected = new List<int>();
            options.AllContinuingCareTypes = true;
            options.ContinuingCareTypesSelected = new List<int>();
            options.AllContinuingCareTypesStrings = new List<string>();
            options.ContinuingCareTypesSelectedStrings = new string[0];
            return options;
        }

        public void Dispose()
        {
            Data.ClearMemory();
            RegFuncs.WriteInfString("PRAC_DIAGNOSTIC", "OCCTYPES", oldOccTypes);
            if (oldCommon == null) RegFuncs.DeleteRegistryObject("General", "CommonPath"); else RegFuncs.WriteAppSettings("General", "CommonPath", oldCommon);
            Sql("DELETE FROM admin.inspayment_view WHERE paymentid = ?", Id + 4);
            Sql("DELETE FROM admin.fullproclog WHERE procid BETWEEN ? AND ?", Id, Id + 3);
            Sql("DELETE FROM admin.patient WHERE patid = ?", Id);
            Sql("DELETE FROM admin.proccode WHERE proccodeid = ?", Id);
            Sql("DELETE FROM admin.provider_view WHERE provid = ?", Provider);
            Sql("DELETE FROM admin.rsc WHERE rscid = ?", Provider);
        }
    }

    public class PracticeAdvisorTests : IClassFixture<AdvisorFixture>
    {
        private readonly AdvisorFixture f;

        public PracticeAdvisorTests(AdvisorFixture fixture)
        {
            f = fixture;
        }

        [Fact]
        public void CollectionsSplitPatientInsuranceAndOverTheCounterPaymentsByMonth()
        {
            CollectionsData collections = f.Data.m_allProviders.m_CollectionsData;
            Assert.Equal(-80M, collections.MTD_patientPayments);
            Assert.Equal(-50M, collections.MTD_actualOTCCollections);
            Assert.Equal(-100M, collections.MTD_actualInsuranceCollections);
            Assert.Equal(-180M, collections.MTD_totalCollections);
            Assert.Equal(-40M, collections.MTD_prevPatientPayments);
            Assert.Equal(-40M, collections.MTD_prevOTCCollections);
        }

        /// <summary>The $200 procedure, done on the as-of day and never in a plan, is diagnosed in the month and in the year.</summary>
        [Fact]
        public void TreatmentDiagnosedOnTheAsOfDayCountsInTheYear()
        {
            ProductionData production = f.Data.m_allProviders.ProductionData;
            Assert.Equal(200M, production.MTD_totalAmountOfTxDiagnosed);
            Assert.Equal(200M, production.YTD_totalAmountOfTxDiagnosed);
        }

        /// <summary>
        /// A family's $50 credit adjustment of over 90 days ago is taken from its $200 of 61 to 90
        /// days, once: its newer buckets keep their balance.
        /// </summary>
        [Fact]
        public void AnOldCreditIsTakenOnceFromTheNextOlderBucket()
        {
            Type type = typeof(AR_BalanceData).Assembly.GetType("RptPracticeDiagnostic.FamilyAR_Data");
            object family = Activator.CreateInstance(type, DateTime.Today);
            Action<string, decimal, int> add = (method, money, daysAgo) => type.GetMethod(method).Invoke(family, new object[] { money, DateTime.Today.AddDays(-daysAgo) });
            add("AddProduction", 100M, 0);
            add("AddProduction", 80M, 45);
            add("AddProduction", 200M, 75);
            add("AddToOffsettingAdjustments", -50M, 100);
            type.GetMethod("ApplyOffsettingaToActual").Invoke(family, null);
            Func<string, decimal> bucket = name => (decimal)type.GetField(name).GetValue(family);
            Assert.Equal(new[] { 100M, 80M, 150M, 0M }, new[] { bucket("ActualARCurrent"), bucket("ActualAR3160"), bucket("ActualAR6190"), bucket("ActualAROver90") });
        }

        /// <summary>
        /// Print (the runner's direct print of the key performance report, to the default
        /// printer, the CUPS PDF queue here) formats the report from the loaded data: its
        /// practice totals show the patients' collections of this month and the last. (The
        /// preview, which also saves the history copy, stops under Mono at 098's PreviewReport.)
        /// </summary>
        [Fact]
        public void KeyPerformanceReportShowsThePatientsCollections()
        {
            var runner = new KeyPerformanceRunner(f.Data.m_allProviders, f.Data);
            runner.PrintKeyPerformanceReport();
            object formatter = typeof(KeyPerformanceRunner).GetField("m_formatter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(runner);
            var report = (DataSet)formatter.GetType().GetProperty("Data_Set").GetValue(formatter);
            DataRow patients = report.Tables["PracticeTotals"].Rows.Cast<DataRow>().Single(r => (string)r["Name"] == "Collections from Patients");
            Assert.Equal(Rallato.ReportBase.Utilities.GetMoneyString(80M, true), patients["Actual"]);
            Assert.Equal(Rallato.ReportBase.Utilities.GetMoneyString(40M, true), patients["PrevActual"]);
            runner.ClearMemory();
        }

        /// <summary>
        /// A provider detail option chosen without its section (the dentists' schedule detail,
        /// schedule management left out) makes no detail report: the history copy that the
        /// preview saves first (its steps up to 098's PreviewReport, where Mono stops) holds the
        /// key performance report and no unformatted detail report.
        /// </summary>
        [Fact]
        public void ADetailOptionWithoutItsSectionArchivesNoDetailReport()
        {
            KPIOption shared = f.Data.m_filterOptions;
            var options = (KPIOption)((ICloneable)shared).Clone();
            options.ScheduleManagement = false;
            options.Include_SM_DentistDetail = true;
            options.Include_SM_HygientistDetail = options.IncludePatAnalysisDetail = options.IncludeProdDentDetail = options.IncludeProdHygDetail = false;
            f.Data.m_filterOptions = options;
            DateTime start = DateTime.Now;
            string zip = null;
            try
            {
                var runner = new KeyPerformanceRunner(f.Data.m_allProviders, f.Data);
                const BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
                typeof(KeyPerformanceRunner).GetField("m_kpiCoverpageReport", own).SetValue(runner, new KpiCoverpage());
                typeof(KeyPerformanceRunner).GetField("m_KeyPerformanceReport", own).SetValue(runner, new KeyPerformance());
                typeof(KeyPerformanceRunner).GetField("m_KeyPrefDetailReport", own).SetValue(runner, new KeyPrefDetail());
                object formatter = typeof(KeyPerformanceRunner).GetField("m_formatter", own).GetValue(runner);
                formatter.GetType().GetMethod("GatherData").Invoke(formatter, null);
                formatter.GetType().GetMethod("FormatData").Invoke(formatter, null);
                typeof(KeyPerformanceRunner).GetMethod("SaveAdvisorHistoryReport", own).Invoke(runner, null);
                zip = new[] { start, DateTime.Now }.Select(t => AdvisorUtilities.GetAdvisorReportPath(t) + "\\Advisor" + t.ToString("yyyyMMddHHmm") + ".zip").Last(System.IO.File.Exists);
                using (var archive = System.IO.Compression.ZipFile.OpenRead(zip))
                {
                    Assert.Contains(archive.Entries, e => e.Name == "KPIKeyPerformance.RPT");
                    Assert.DoesNotContain(archive.Entries, e => e.Name == "KPIDetail.RPT");
                }
                runner.ClearMemory();
            }
            finally
            {
                f.Data.m_filterOptions = shared;
                if (zip != null) System.IO.File.Delete(zip);
            }
        }

        /// <summary>
        /// With no benchmarks of the practice's own in the data folder, the report reads the
        /// defaults that ship with 169 through the XML engine (160): every value of each file
        /// reaches the benchmarks, which the engine writes back as the same document.
        /// </summary>
        [Fact]
        public void DefaultBenchmarksAreReadByTheEngine()
        {
            var runner = new KeyPerformanceRunner(f.Data.m_allProviders, f.Data);
            object formatter = typeof(KeyPerformanceRunner).GetField("m_formatter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(runner);
            foreach (string kind in new[] { "Prod", "Other" })
            {
                var file = (System.Xml.XmlDocument)formatter.GetType().GetField("m_xml" + kind + "Doc", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(formatter);
                object benchmarks = formatter.GetType().GetField(kind == "Prod" ? "m_productionBenchmarks" : "m_otherBenchmarks", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(formatter);
                Assert.EndsWith("Default" + kind + "Benchmark.xml", file.BaseURI);
                Assert.Equal(file.InnerXml, new Rallato.XMLEngine.XLMGenerator().ToXML(benchmarks));
            }
            runner.ClearMemory();
        }
    }
}
