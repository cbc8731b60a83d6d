using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BlastASAP.Core;
using BlastASAP.Core.Controls;
using BlastASAP.Core.Dialogs;
using Rallato.Common.Appointment;
using Rallato.Controls.Welvavel;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Misc;
using Rallato.Shared.Nondb;
using Xunit;

namespace BlastASAP.Core.Tests
{
    /// <summary>
    /// The text blast's jobs as 278's LaunchFillAppointmentWrap starts them, from just behind the Communication
    /// Manager check (214 asks the Digital Highway Server, whose licence check refuses): the fill-appointment list
    /// over the practice database stand-in, its list options (admin.options, BlastASAPSettings), the text and the
    /// blast that goes to the eSync manager. Every row is the test's own, for a provider of its own.
    /// </summary>
    public class BlastAsapTests : IDisposable
    {
        private readonly int id = new Random().Next(926000, 926999) * 10;
        private readonly string prov;
        private readonly List<object[]> oldOptions;

        public BlastAsapTests()
        {
            prov = "BL" + id % 100000;
            oldOptions = Rows("SELECT optionsection, optionkey, optionvalue FROM admin.options WHERE optionsection = 'BlastASAPSettings'");
            Sql("DELETE FROM admin.options WHERE optionsection = 'BlastASAPSettings'");
            OptionsRecord.SetOptionsValue("BlastASAPSettings", "DefaultProviders", prov);
            string today = DateTime.Today.ToString("yyyy-MM-dd");
            Sql("INSERT INTO admin.patient (patid, guarid, famid, status, lastname, firstname, mi, prefname, pager, patguid, privacyflags) VALUES " +
                "(?, ?, ?, 1, 'Blaster', 'Anna', 'Q', 'Annie', '555-0101', ?, 4), (?, ?, ?, 1, 'Private', 'Paul', '', '', '555-0102', ?, 5)",
                id, id, id, "G" + id, id + 1, id + 1, id + 1, "G" + (id + 1));
            Sql("INSERT INTO admin.appt (apptid, patid, apptdate, brokendate, timehr, timemin, provid, apptreason, apptlen, appttype, status, apptflag, pinboard) VALUES " +
                "(?, ?, NULL, CAST(? AS DATE) - 3, 9, 30, ?, 'Crown prep', 60, 1, 100, 0, 0), " +
                "(?, ?, CAST(? AS DATE) + 5, NULL, 14, 0, ?, 'Cleaning', 60, 1, 0, 2, 0), " +
                "(?, ?, NULL, CAST(? AS DATE) - 1, 8, 0, ?, 'Filling', 30, 1, 101, 0, 0), " +
                "(?, ?, CAST(? AS DATE) + 2, NULL, 10, 0, ?, 'Exam', 30, 1, 0, 2, 0)",
                id, id, today, prov, id + 1, id + 1, today, prov, id + 2, id + 1, today, prov, id + 3, id + 1, today, prov);
            Sql("INSERT INTO admin.fullnotes (noteid, notetype, notetext) VALUES (?, 2, 'Prefers mornings')", id);
            Sql("INSERT INTO admin.v_apptlist (apptid, patid, patname, phone, apptdate, apptreason, apptlen, provid, timehr, timemin, onpinboard) VALUES (?, NULL, 'NP- Newman', '555-0199', CAST(? AS DATE) + 1, 'New exam', 60, ?, 11, 0, true)", id + 4, today, prov);
            Sql("INSERT INTO admin.recalltype (recallid, patid, name, descript) SELECT ?, 0, 'Prophy', 'Six month cleaning' WHERE NOT EXISTS (SELECT 1 FROM admin.recalltype WHERE recallid = ? AND patid = 0)", id % 30000, id % 30000);
            Sql("INSERT INTO admin.recallpending (recallid, patid, apptid, duedate, provtype) VALUES (?, ?, ?, CAST(? AS DATE) + 10, 1)", id % 30000, id, id, today);
        }

        public void Dispose()
        {
            Sql("DELETE FROM admin.recallpending WHERE patid IN (?, ?)", id, id + 1);
            Sql("DELETE FROM admin.recalltype WHERE recallid = ? AND patid = 0 AND name = 'Prophy' AND descript = 'Six month cleaning'", id % 30000);
            Sql("DELETE FROM admin.v_apptlist WHERE apptid = ?", id + 4);
            Sql("DELETE FROM admin.fullnotes WHERE noteid = ? AND notetype = 2", id);
            Sql("DELETE FROM admin.appt WHERE apptid BETWEEN ? AND ?", id, id + 3);
            Sql("DELETE FROM admin.patient WHERE patid IN (?, ?)", id, id + 1);
            Sql("DELETE FROM admin.options WHERE optionsection = 'BlastASAPSettings'");
            foreach (object[] row in oldOptions)
                OptionsRecord.SetOptionsValue((string)row[0], (string)row[1], Convert.ToString(row[2]));
        }

        [Fact]
        public void TheListHoldsTheProvidersBrokenWillCallAsapPinboardAndRecallRows()
        {
            List<FillAppointmentListRecord> rows = Rows(new BlastAsapMainView());

            Assert.Equal(new[] { "ASAP/Cleaning", "ASAP/Exam", "Broken/Crown prep", "CC/Prophy", "Pinboard/New exam", "WillCall/Filling" },
                rows.Select(r => r.GetFillListType + "/" + r.GetApptDescription).OrderBy(s => s, StringComparer.Ordinal));
            FillAppointmentListRecord broken = rows.Single(r => r.GetFillListType == EFillAppointmentType.Broken);
            Assert.Equal(("Blaster, Anna Q", "Annie", "555-0101", "Prefers mornings"), (broken.GetPatName, broken.GetPatPreferredName, broken.GetMobilePhone, broken.GetAppointmentNote));
            Assert.Equal(DateTime.Today.AddDays(-3).AddHours(9.5), broken.GetApptDate);
            // Paul asked for phone privacy: his mobile is not shown, so no text goes to it.
            Assert.All(rows.Where(r => r.GetFillListType == EFillAppointmentType.ASAP || r.GetFillListType == EFillAppointmentType.WillCall), r => Assert.Equal(string.Empty, r.GetMobilePhone));
            FillAppointmentListRecord newPatient = rows.Single(r => r.GetFillListType == EFillAppointmentType.Pinboard);
            Assert.Equal((0, "NP- Newman", "555-0199"), (newPatient.GetPatientId, newPatient.GetPatName, newPatient.GetMobilePhone));
            Assert.Equal(DateTime.Today.AddDays(10), rows.Single(r => r.GetFillListType == EFillAppointmentType.CC).GetCcDueDate);
        }

        [Fact]
        public void TheListOptionsFilterByTypeAndLength()
        {
            OptionsRecord.SetOptionsValue("BlastASAPSettings", "DefaultTypes", "ASAP");
            OptionsRecord.SetOptionsValue("BlastASAPSettings", "DefaultMinimumLength", "30 Minutes");

            List<FillAppointmentListRecord> rows = Rows(new BlastAsapMainView());

            Assert.Equal("Cleaning", Assert.Single(rows).GetApptDescription);
        }

        [Fact]
        public void SavedListOptionsOpenTheNextList()
        {
            var setup = new BlastASAPListSetupViewModel { ProvIDs = prov + ",DDS1", ApptTypes = "Broken,CC", MinimumLength = "60 Minutes", DateRangeSelection = "Custom" };
            setup.FromDate = new DateTime(2026, 1, 5);
            setup.ToDate = new DateTime(2026, 2, 6);
            setup.SaveOptions();

            var next = new BlastASAPListSetupViewModel();
            Assert.Equal((prov + ",DDS1", "Broken,CC", 60, new DateTime(2026, 1, 5), new DateTime(2026, 2, 6), true),
                (next.ProvIDs, next.ApptTypes, next.MinimumLengthNum, next.FromDate, next.ToDate, next.FromDateEnabled));
            next.DateRangeSelection = "Next 1 Month";
            Assert.Equal((DateTime.Today, DateTime.Today.AddMonths(1), false), (next.FromDate, next.ToDate, next.FromDateEnabled));
        }

        [Fact]
        public void TheTextGoesOutBetweenThePracticesHeaderAndCallBackFooter()
        {
            string oldTitle = RegFuncs.GetInfString("Office", "Title", null), oldPhone = RegFuncs.GetInfString("Office", "Phone", null);
            RegFuncs.WriteInfString("Office", "Title", "Smile Dental");
            RegFuncs.WriteInfString("Office", "Phone", "555-0100");
            try
            {
                var model = new TextSetupViewModel(new List<TextPatientData> { new TextPatientData("G1", "Blaster, Anna Q"), new TextPatientData("G1", "Blaster, Anna Q") }, new List<TextNewPatientData>());
                model.Text = "An opening came up tomorrow at 9 AM.";

                Assert.True(model.ValidateText());
                Assert.Equal("From Smile Dental" + Environment.NewLine + Environment.NewLine + "An opening came up tomorrow at 9 AM." + Environment.NewLine + Environment.NewLine +
                    "Do not reply via text, call 555-0100 to schedule.", model.FinalText);
                Assert.Equal("Recipients: 1", model.RecipientsStr);
                Assert.False(model.ShowWarning);
                model.Text = new string('x', 120);
                Assert.True(model.ShowWarning);
            }
            finally
            {
                RegFuncs.WriteInfString("Office", "Title", oldTitle);
                RegFuncs.WriteInfString("Office", "Phone", oldPhone);
            }
        }

        [Fact]
        public void TheBlastForTheESyncManagerNamesEachRecipient()
        {
            var model = new TextSetupViewModel(new List<TextPatientData> { new TextPatientData("G1", "Blaster, Anna Q") },
                new List<TextNewPatientData> { new TextNewPatientData(id + 4, "NP- Newman", "555-0199", "555-0199") });
            model.Text = "An opening came up.";
            model.Email = "front@smile.example";

            string xml = model.GetTextData().Serialize();

            // 214's SendBlastTextMessage puts the practice's id into /BlastTextData/CustomerId before it sends.
            Assert.Equal("@CustomerIdHere", System.Xml.Linq.XDocument.Parse(xml).Root.Element("CustomerId").Value);
            BlastTextData sent = BlastTextData.Deserialize(xml);
            Assert.Equal(("G1", "Newman", id + 4, "555-0199", "front@smile.example"),
                (sent.PatientList.Single().PatientGUID, sent.NewPatientList.Single().PatientName, sent.NewPatientList.Single().AppointmentID, sent.NewPatientList.Single().MobilePhone, sent.Email));
            Assert.EndsWith("to schedule.", sent.Text);
        }

        private static List<FillAppointmentListRecord> Rows(BlastAsapMainView view)
        {
            using (view)
            {
                var list = (ObjectListView)typeof(BlastAsapMainView).GetField("BlastAsapListWelvavelCtrl", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
                return list.Objects.Cast<FillAppointmentListRecord>().ToList();
            }
        }

        private static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
        }

        private static List<object[]> Rows(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLQuerySelect(sql).Select(r => ((List<object>)r).ToArray()).ToList();
        }
    }
}
