using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Misc;
using Rallato.ReportBase;
using Xunit;

namespace RptDailyHuddle.Tests
{
    /// <summary>
    /// A dentist with two patients seen today (one new, one with two missed appointments who asked for
    /// no phone calls) and one tomorrow, Alice's exam posted today and an insurance payment entered today, on the practice database
    /// stand-in (db/setup.sh must have run; needs a display). The report's data is loaded once, as the
    /// report's own steps load it.
    /// </summary>
    public class HuddleFixture : IDisposable
    {
        public readonly int Id = new Random().Next(100000, 900000);
        public string Provider => "H" + Id;
        public readonly DatabaseData Data;

        public static void Sql(string statement, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(statement, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
        }

        public HuddleFixture()
        {
            Sql("INSERT INTO admin.rsc (rscid, rsctype, inactive, firstname, lastname) VALUES (?, 1, 0, 'Dana', 'Huddle')", Provider);
            Sql("INSERT INTO admin.provider_view (provid, provtype, provclass, lastname, firstname, inactive) VALUES (?, 1, 0, 'Huddle', 'Dana', false)", Provider);
            Sql("INSERT INTO admin.rsc (rscid, rsctype, inactive, practicename, street1, street2, city, state, zipcode, phone) SELECT '-PR-', 0, 0, ?, '1 Main St', '', 'Springfield', 'IL', '62701', '5550001000' WHERE NOT EXISTS (SELECT 1 FROM admin.rsc WHERE rsctype = 0)", "Huddle Dental " + Id);
            Sql("INSERT INTO admin.patient (patid, guarid, lastname, firstname, mi, prefname, emailaddr, isguar, status, provid1, birthdate, firstvisit, workphone, workext, pager, otherphone, fax, chartnum, privacyflags, missedappt) VALUES " +
                "(?, ?, 'Huddleton', 'Alice', '', 'Ally', 'a@example.org', true, 1, ?, '1980-05-02', CURRENT_DATE, '5551230001', '12', '', '5551230009', '', ?, 0, 0), " +
                "(?, ?, 'Huddleton', 'Bob', 'J', '', '', false, 1, ?, '2010-12-20', '2020-01-15', '5551230002', '', '', '', '', ?, 1, 2)",
                Id, Id, Provider, "HU" + Id, Id + 1, Id, Provider, "HV" + Id);
            Sql("INSERT INTO admin.appt (apptid, apptdate, timehr, timemin, apptlen, provid, opid, patid, patname, amt, status, apptreason, rsctype, appttype, apptflag) VALUES " +
                "(?, CURRENT_DATE, 9, 0, 6, ?, 'OP1', ?, 'Huddleton, Alice', 120.00, 0, 'Exam', 1, 0, 0), " +
                "(?, CURRENT_DATE, 10, 30, 12, ?, 'OP1', ?, 'Huddleton, Bob', 250.00, 0, 'Filling', 1, 0, 0), " +
                "(?, CURRENT_DATE + 1, 8, 0, 6, ?, 'OP1', ?, 'Huddleton, Bob', 80.00, 0, 'Recheck', 1, 0, 0)",
                Id, Provider, Id, Id + 1, Provider, Id + 1, Id + 2, Provider, Id + 1);
            Sql("INSERT INTO admin.fullproclog (patid, guarid, procdate, proccodeid, provid, amt, createdate, chartstatus, invalidasofflagstpdate, txcaseid) VALUES (?, ?, CURRENT_DATE, 0, ?, 120.00, CURRENT_DATE, 102, '2000-01-01', 0)", Id, Id, Provider);
            Sql("INSERT INTO admin.inspayment_view (paymentid, patid, guarid, claimid, paymentdate, provid, history, amt, createdate, checknum) VALUES (?, ?, ?, 0, CURRENT_DATE, ?, false, -225.00, CURRENT_DATE, '')", Id, Id, Id, Provider);

            Data = new DatabaseData();
            Data.LoadDialogData();
            HuddleOptions options = Options();
            Data.m_filterOptions = options;
            Assert.False(Data.InitStructuresAndDates(options));
            using (var status = new ReportStatusForm())
                Assert.False(Data.LoadDatabaseData(status));
            Assert.False(Data.SetAllSummaryInfo());
        }

        /// <summary>The report's default options for the fixture's dentist only, with the dentist production detail, the patient list (patients with 1 or more missed appointments) and the phone list.</summary>
        public HuddleOptions Options()
        {
            HuddleOptions options = HuddleOptions.DefaultTheme;
            options.HuddleDate = DateTime.Today;
            options.AllDentists = false;
            options.DentistsSelected = new List<string> { Provider };
            options.AllHygienists = false;
            options.HygienistsSelected = new List<string>();
            options.IncludeProcDentDetail = true;
            options.ScheduledPatientsList = true;
            options.IncludePatientPhoneList = true;
            options.MissedAppts = 1;
            options.AllDentistIDs.Add(Provider);
            return options;
        }

        public void Dispose()
        {
            Sql("DELETE FROM admin.fullproclog WHERE provid = ?", Provider);
            Sql("DELETE FROM admin.appt WHERE apptid BETWEEN ? AND ?", Id, Id + 2);
            Sql("DELETE FROM admin.patient WHERE patid BETWEEN ? AND ?", Id, Id + 1);
            Sql("DELETE FROM admin.provider_view WHERE provid = ?", Provider);
            Sql("DELETE FROM admin.rsc WHERE rscid = ? OR (rsctype = 0 AND practicename = ?)", Provider, "Huddle Dental " + Id);
        }
    }

    public class DailyHuddleTests : IClassFixture<HuddleFixture>
    {
        private readonly HuddleFixture f;

        public DailyHuddleTests(HuddleFixture fixture)
        {
            f = fixture;
        }

        private static IEnumerable<DataRow> Rows(DataSet data, string table) => data.Tables[table].Rows.Cast<DataRow>();

        [Fact]
        public void OptionsSetInTheDialogAreTheReportsOptions()
        {
            using (var dlg = new DailyHuddleDlg(new DatabaseData(), new HuddleSettingManager()))
            {
                dlg.Show();
                Application.DoEvents();
                ((CheckBox)typeof(DailyHuddleDlg).GetField("checkBoxIncludePatientPhoneList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg)).Checked = true;
                ((CheckBox)typeof(DailyHuddleDlg).GetField("checkBoxHuddleSummary", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg)).Checked = false;
                var options = new HuddleOptions();
                dlg.GetThemeOptions(ref options);
                dlg.GetNonThemeOptions(ref options);
                Assert.True(options.IncludePatientPhoneList);
                Assert.False(options.DailyHuddleSummary);
                Assert.Equal(DateTime.Today, options.HuddleDate.Date);
            }
        }

        [Fact]
        public void CopiedOptionsKeepTheSavedSectionOrder()
        {
            HuddleOptions options = f.Options();
            options.SectionsAndOrderSavedOrder.Reverse();
            options.SectionsAndOrderCheckState[0] = false;
            HuddleOptions copy = options.Copy();
            Assert.Equal(options.SectionsAndOrderSavedOrder, copy.SectionsAndOrderSavedOrder);
            Assert.Equal(options.SectionsAndOrderCheckState, copy.SectionsAndOrderCheckState);
        }

        [Fact]
        public void CoverPageSummarisesThePracticeAndTheChosenOptions()
        {
            DataRow cover = Rows(new CoverPageFormatter(f.Data).m_coverPageDataSet, "MainDataTable").Single();
            Assert.Equal(new Rallato.PORep.Practice.PracticeRecord().Title, cover["PracticeName"]);
            Assert.Equal(f.Provider, cover["SelectedDentists"]);
            Assert.Contains("Scheduled Patients List", (string)cover["IncludeReportSections"]);
            Assert.Equal("For Today's Appointments", cover["SendRouteSlipToBatch"]);
        }

        [Fact]
        public void ProviderDetailShowsTheDentistsScheduledProduction()
        {
            DataRow row = Rows(new ProviderDetailFormatter(f.Data).m_DataSet, "RowInformation").Single();
            Assert.Equal(f.Provider + " - Dana Huddle", row["RowName"]);
            Assert.Equal("370.00", row["Today"]);
            Assert.Equal("450.00", row["Scheduled"]);
            // Alice's exam, done today, is in today's booked production: it counts once.
            Assert.Equal("450.00", row["Total"]);
        }

        [Fact]
        public void HuddleSummaryHoldsTheChosenSectionsFigures()
        {
            var rows = Rows(new HuddleSummaryFormatter(f.Data).m_HuddleSummaryDataSet, "RowInformation").ToDictionary(r => (string)r["RowName"]);
            Assert.Equal("370.00", rows["Total Provider Production"]["Today"]);
            Assert.Equal("225.00", rows["Total Collections"]["MTD"]);
            Assert.Equal("1", rows["# of New Patients Seen/Scheduled"]["Today"]);
        }

        [Fact]
        public void ScheduledPatientListGroupsTodaysPatients()
        {
            DataSet list = new ScheduledPatListFormatter(f.Data).m_scheduledPatListDataSet;
            var missedGroups = Rows(list, "BoxSectionData").Where(r => ((string)r["Discription"]).Contains("Missed Appointment")).Select(r => (string)r["GroupId"]).ToList();
            List<DataRow> missed = Rows(list, "RowData").Where(r => missedGroups.Contains((string)r["GroupId"])).ToList();
            Assert.NotEmpty(missed);
            Assert.All(missed, r => Assert.Equal("Bob J. Huddleton", r["rPatient"]));
            Assert.Equal("2", missed[0]["rColumn1"]);
            Assert.Equal("10:30 AM", missed[0]["rApptTime"]);
        }

        [Fact]
        public void PhoneListHidesThePhonesOfPatientsWhoAskedForNoCalls()
        {
            DataSet phones = new PhoneNumbersFormatter(f.Data).m_phoneNumbersDataSet;
            DataRow alice = Rows(phones, "RowData").Single(r => (string)r["PatName"] == "Alice Huddleton (Ally)");
            DataRow bob = Rows(phones, "RowData").Single(r => (string)r["PatName"] == "Bob J. Huddleton");
            Assert.Equal("5551230001 12", alice["Work"]);
            Assert.Equal("[PRIVATE]", bob["Work"]);
        }

        [Fact]
        public void RouteSlipsGoToTheBatchForTodaysAppointments()
        {
            int last = EntityCollection<ReportBasicRecord>.LoadAll().Select(r => r.Rptid).DefaultIfEmpty(0).Max();
            try
            {
                new RouteSlipBuilder(f.Data).SendRouteSlipToBatch();
                ReportBasicRecord slip = EntityCollection<ReportBasicRecord>.LoadAll().Single(r => r.Rptid > last);
                Assert.Equal("PULLRSLP.RTC", slip.Rptname);
                Assert.Equal(0, slip.Rptstatus);
                StandardReport_DODA request = slip.GetCopyOfDodaRec();
                Assert.Equal(DateTime.Today, Rallato.PORep.RALLATODateConverter.ToDateTime(request.Date_Start));
                Assert.Equal(DateTime.Today, Rallato.PORep.RALLATODateConverter.ToDateTime(request.Date_End));
            }
            finally
            {
                HuddleFixture.Sql("DELETE FROM admin.reports WHERE rptid > ? AND rptname = 'PULLRSLP.RTC'", last);
            }
        }
    }
}
