using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.Shared.Nondb;
using Xunit;

namespace interop.Tests
{
    /// <summary>
    /// Module1's appointment procedure completion, new procedures, medical alert merge and MyVoice address
    /// entrances, called as the native modules call them (text in Marshal-allocated buffers). Rows are the tests' own.
    /// </summary>
    public unsafe class ProcedureAlertSignOnEntranceTests
    {
        /// <summary>Values go to a statement given alone.</summary>
        static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                foreach (string statement in sql.Split(';'))
                    con.ExecuteSQLNonQuery(statement, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
        }

        static string Scalar(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                return Convert.ToString(con.ExecuteSQLScalarQuery(sql));
        }

        static int Call(string text, Func<IntPtr, int> entrance)
        {
            IntPtr p = Marshal.StringToHGlobalAnsi(text);
            try { return entrance(p); }
            finally { Marshal.FreeHGlobal(p); }
        }

        const string Clean = "DELETE FROM admin.fullproclog WHERE patid IN (987301, 987302); DELETE FROM admin.appt WHERE apptid = 987301; DELETE FROM admin.patient WHERE patid = 987301; "
            + "DELETE FROM admin.claim WHERE claimid = 987302; DELETE FROM admin.claiminfo WHERE claiminfid = 987302";

        [Fact]
        public void AppointmentProcedures_AreCompletedOnlyWhenTheyAreTheAppointments()
        {
            Sql(Clean);
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname) VALUES (987301, 987301, 987301, true, 1, 'Complete', 'Cy')");
            Sql("INSERT INTO admin.fullproclog (procid, patid, guarid, chartstatus, procdate, proccodeid, provid, amt) VALUES (987301, 987301, 987301, 105, '2026-01-05', 987311, 'DDS2', 80)");
            Sql("INSERT INTO admin.appt (apptid, patid, provid, apptdate, codeid1, codetype1, codeid2, codetype2) VALUES (987301, 987301, 'DDS1', CURRENT_DATE, 987301, 1, 987312, 0)");
            try
            {
                // A procedure that is not on the appointment: nothing is written.
                Assert.Equal(0, Call("[{\"PType\":1,\"PID\":987399}]", j => Module1.LaunchCompleteAppointmentProcedures(987301, (sbyte*)j)));
                Assert.Equal("105", Scalar("SELECT chartstatus FROM admin.fullproclog WHERE procid = 987301"));

                Assert.Equal(1, Call("[{\"PType\":1,\"PID\":987301},{\"PType\":0,\"PID\":987312}]", j => Module1.LaunchCompleteAppointmentProcedures(987301, (sbyte*)j)));
                Assert.Equal("102 true 2026-01-05", Scalar("SELECT chartstatus || ' ' || (procdate = CURRENT_DATE) || ' ' || invalidasofflagstpdate::date FROM admin.fullproclog WHERE procid = 987301"));
                Assert.Equal("102 DDS1", Scalar("SELECT chartstatus || ' ' || provid FROM admin.fullproclog WHERE patid = 987301 AND proccodeid = 987312 AND procdate = CURRENT_DATE"));
            }
            finally { Sql(Clean); }
        }

        [Fact]
        public void NewProcedures_AreWrittenAndTheirClaimKeepsTheReferralIdNumber()
        {
            Sql(Clean);
            Sql("INSERT INTO admin.claiminfo (claiminfid) VALUES (987302); INSERT INTO admin.claim (claimid, claiminfid, patid) VALUES (987302, 987302, 987302)");
            byte[] records = new byte[2 * 186];
            for (int i = 0; i < 2; i++)
            {
                int o = i * 186;
                BitConverter.GetBytes(987302).CopyTo(records, o + 13);
                records[o + 25] = 102;
                BitConverter.GetBytes(DateTime.Today.ToRallatoDate()).CopyTo(records, o + 27);
                BitConverter.GetBytes(987311 + i).CopyTo(records, o + 31);
                Encoding.ASCII.GetBytes("DDS1").CopyTo(records, o + 45);
                BitConverter.GetBytes(4550 + i).CopyTo(records, o + 51);
            }
            BitConverter.GetBytes(987302).CopyTo(records, 186 + 39);
            BitConverter.GetBytes(55).CopyTo(records, 186 + 125);
            IntPtr n = Marshal.StringToHGlobalAnsi("1234567893");
            try
            {
                fixed (byte* r = records)
                {
                    // No records: nothing is written.
                    Assert.Equal(0, Module1.CreateNewProcedures(r, 0, 0x10, (sbyte*)n));
                    Assert.Equal("0", Scalar("SELECT COUNT(*) FROM admin.fullproclog WHERE patid = 987302"));
                    Assert.Equal(1, Module1.CreateNewProcedures(r, 2, 0x10, (sbyte*)n));
                }
                Assert.Equal("45.5000 45.5100", Scalar("SELECT string_agg(amt::text, ' ' ORDER BY amt) FROM admin.fullproclog WHERE patid = 987302 AND chartstatus = 102"));
                Assert.Equal("55 16 1234567893", Scalar("SELECT refid || ' ' || refidtype || ' ' || refidnum FROM admin.claiminfo WHERE claiminfid = 987302"));
            }
            finally
            {
                Marshal.FreeHGlobal(n);
                Sql(Clean);
            }
        }

        [Fact]
        public void MedicalAlerts_AreMergedIntoTheHealthHistoryOnce()
        {
            const string clean = "DELETE FROM admin.hhlinkpat_item WHERE patid = 987303; DELETE FROM admin.hhitem WHERE olddefid = 64; DELETE FROM admin.fulldef WHERE deftype = 2 AND defid = 64; DELETE FROM admin.patient WHERE patid = 987303";
            Sql(clean);
            Sql("INSERT INTO admin.fulldef (deftype, defid, descript) VALUES (2, 64, 'Merge alert 987303')");
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, medalertmask1, medalertmask2) VALUES (987303, 987303, 987303, true, 1, 'Merge', 'Mo', 0, ?)", int.MinValue);
            try
            {
                foreach (string button in new[] { "Cancel", "Merge", "Merge" })
                {
                    var timer = new Timer { Interval = 300 };
                    timer.Tick += delegate
                    {
                        Form dialog = Application.OpenForms.OfType<Rallato.Shared.Forms.MergeMedAlertDlg>().FirstOrDefault();
                        if (dialog == null)
                            return;
                        timer.Stop();
                        dialog.Controls.OfType<Panel>().Single().Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
                    };
                    timer.Start();
                    Assert.Equal(button == "Cancel" ? 0 : 1, Module1.LaunchMergeMedAlertsDlg(1));
                    Assert.Equal(button == "Cancel" ? "0" : "1", Scalar("SELECT COUNT(*) FROM admin.hhlinkpat_item l JOIN admin.hhitem i ON i.itemid = l.hhitemid WHERE l.patid = 987303 AND i.description = 'Merge alert 987303' AND i.hhtype = 1"));
                }
            }
            finally { Sql(clean); }
        }

        [Fact]
        public void MyVoiceAddress_CarriesTheSignOnValuesAndIsCutAtTheBuffersSize()
        {
            string before = RegFuncs.GetAppSettingsString("MyVoice", "URL", string.Empty);
            RegFuncs.WriteAppSettings("MyVoice", "URL", "http://127.0.0.1:8799/sso");
            IntPtr url = Marshal.AllocHGlobal(200);
            try
            {
                string Make(string json, int size)
                {
                    for (int i = 0; i < 200; i++) Marshal.WriteByte(url, i, 0);
                    Call(json, j => { Module1._GenerateMyVoiceURL((sbyte*)url, size, (sbyte*)j); return 0; });
                    return Marshal.PtrToStringAnsi(url);
                }
                Assert.Equal("http://127.0.0.1:8799/sso?user=dr%20o%27neil&office=42", Make("{\"user\":\"dr o'neil\",\"office\":42}", 200));
                Assert.Equal("http://127.0", Make("{\"user\":\"x\"}", 12));
                // Text that is no JSON object gives no address.
                Assert.Equal(string.Empty, Make("user=x", 200));
            }
            finally
            {
                Marshal.FreeHGlobal(url);
                RegFuncs.WriteAppSettings("MyVoice", "URL", before);
            }
        }
    }
}
