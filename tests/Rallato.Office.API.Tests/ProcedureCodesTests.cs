using System;
using System.Linq;
using Rallato.Office.API.ProcedureCodes;
using Rallato.Office.API.ProcedureCodes.Views;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Shared.Forms;
using Xunit;

namespace Rallato.Office.API.Tests
{
    // The CDT update's replacement of removed procedure codes (262) as 278_interop starts it: an appointment
    // reason whose code the update removed is listed with the recommended replacement, and Update stores the
    // replacement and logs it.
    public class ProcedureCodesTests
    {
        [Fact]
        public void AppointmentReasonWithARemovedCodeTakesItsReplacement()
        {
            const int removedId = 990264, newId = 990265;
            const byte reasonId = 99;
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Clean()
                {
                    Sql("DELETE FROM admin.proccode WHERE proccodeid IN (?, ?)", removedId, newId);
                    Sql("DELETE FROM admin.fulldef WHERE deftype = 5 AND defid = ?", reasonId);
                }
                Clean();
                try
                {
                    Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript, replacementcode) VALUES (?, 'D9990', 'Removed exam', 'D9991'), (?, 'D9991', 'New exam', NULL)", removedId, newId);
                    Sql("INSERT INTO admin.fulldef (deftype, defid, descript, adacode) VALUES (5, ?, 'Exam visit', 'D9990')", reasonId);
                    Rallato.POAssist.RallatoSysCache.ProcedureCodes.Refresh();

                    var log = new LogBoxSource();
                    // Under Mono the Update button's close (its DialogResult) runs before its Click, and every close skips
                    // what is left; the command runs first here, as the button's click does under .NET.
                    OfficeReportsTests.PressWhenShown<ApptReasonProcedureCodeReplacementForm>("_updateButton",
                        f => Rallato.Common.MVPCore.Commands.CommandManager.Invoke(f.UpdateCommand));
                    ApptReasonProcedureCodeReplacementDialog.Launch((System.Windows.Forms.IWin32Window)null, log.AsLogger());

                    var reason = new Rallato.PORep.Misc.DefAppointmentReasonRecord();
                    Assert.True(reason.Load(reasonId, connection));
                    Assert.Equal("D9991", reason.ADACode);
                    Assert.Contains("Found Appointment Reason with removed code: Exam visit", log);
                    Assert.Contains("\tStatus: Replaced with D9991", log);
                }
                finally
                {
                    Clean();
                }
            }
        }

        [Fact]
        public void AppointmentReasonWithoutACodeIsPassedOver()
        {
            const byte reasonId = 98;
            using (var connection = Manager.GetNewConnection())
            {
                connection.ExecuteSQLNonQuery("DELETE FROM admin.fulldef WHERE deftype = 5 AND defid = ?", new SPParamTuple("@p0", reasonId));
                try
                {
                    connection.ExecuteSQLNonQuery("INSERT INTO admin.fulldef (deftype, defid, descript, adacode) VALUES (5, ?, 'Walk-in', '')", new SPParamTuple("@p0", reasonId));

                    // No reason has a removed code: nothing to replace, and no dialog.
                    Assert.True(ApptReasonProcedureCodeReplacementDialog.Launch((System.Windows.Forms.IWin32Window)null, new LogBoxSource().AsLogger()));
                }
                finally
                {
                    connection.ExecuteSQLNonQuery("DELETE FROM admin.fulldef WHERE deftype = 5 AND defid = ?", new SPParamTuple("@p0", reasonId));
                }
            }
        }
    }
}
