using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Persist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Misc;
using Xunit;

namespace Rallato.Controls.PatientVisit.Tests
{
    /// <summary>The Patient Visit form options over the practice database stand-in (db/setup.sh must have run; needs a display).</summary>
    public class PatientVisitFormTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static void Sql(string statement, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(statement, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
        }

        [Fact]
        public void BatchSavesTheVisitFormRequestForTheAppointmentAndOperatory()
        {
            int id = new Random().Next(400000, 900000);
            string op = "V" + (id % 1000);
            Sql("INSERT INTO admin.appt (apptid, patid, apptdate) VALUES (?, ?, '2026-03-04 10:00')", id, id + 1);
            Sql("INSERT INTO admin.operatory_view (opid, idnum, title) VALUES (?, 9, 'Visit test')", op);
            int lastReport = EntityCollection<ReportBasicRecord>.LoadAll().Select(r => r.Rptid).DefaultIfEmpty(0).Max();
            try
            {
                using (var form = new PatientVisitForm(id))
                {
                    form.Show();
                    Application.DoEvents();
                    ((TextBox)typeof(PatientVisitForm).GetField("textBoxOperatoryFrom", Private).GetValue(form)).Text = op;
                    typeof(PatientVisitForm).GetMethod("BtnBatch_Click", Private).Invoke(form, new object[] { null, EventArgs.Empty });
                }

                ReportBasicRecord saved = EntityCollection<ReportBasicRecord>.LoadAll().Single(r => r.Rptid > lastReport);
                Assert.Equal("PatVisit.RTC", saved.Rptname);
                Assert.Equal(0, saved.Rptstatus);
                StandardReport_DODA request = saved.GetCopyOfDodaRec();
                Assert.Equal(1, request.Bill_Code_Start);
                Assert.Equal(id, request.Min_Past_Due_Bal);
                Assert.Equal(id + 1, request.Min_Past_Due_Date);
                Assert.Equal(op, System.Text.Encoding.ASCII.GetString(request.Operatory_Start).TrimEnd('\0'));
                Assert.Equal(new DateTime(2026, 3, 4), Rallato.PORep.RALLATODateConverter.ToDateTime(request.Date_Start));
            }
            finally
            {
                Sql("DELETE FROM admin.appt WHERE apptid = ?", id);
                Sql("DELETE FROM admin.operatory_view WHERE opid = ?", op);
                Sql("DELETE FROM admin.reports WHERE rptid > ? AND rptname = 'PatVisit.RTC'", lastReport);
            }
        }

        [Fact]
        public void OperatoryRangeAcceptsAllAndKnownOperatoriesOnly()
        {
            var ops = EntityCollection<RscOpRecord>.PopulatedCollection(new[] { new RscOpRecord { RscId = "OPA" } });
            using (var box = new TextBox())
            {
                box.Text = "<ALL>";
                Assert.True(ErrorChecking.CheckOperatory(box, ops));
                box.Text = "OPA";
                Assert.True(ErrorChecking.CheckOperatory(box, ops));
                box.Text = "ZZZ";
                Assert.False(ErrorChecking.CheckOperatory(box, ops));
            }
        }
    }
}
