using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;
using Rallato.BridaTo.BraroTix;
using Rallato.BridaTo.BraroTix.SetupWizard;
using Rallato.BridaTo.BraroTix.UploadFuncs;
using Rallato.BridaTo.BraroTix.WebDownload;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace Rallato.BridaTo.BraroTix.Tests
{
    /// <summary>
    /// WebSync's steps against the iDent stand-in (stubs/IdentServicesStandIn, on 8799, named by the setting
    /// Ident\IdentWebServiceURL) and the practice database stand-in; the web account is the "-PR-" row, and the
    /// practice's data folder (General\Path, General\CommonPath) a temporary one. Settings are put back afterwards.
    /// </summary>
    public class BridaToTests : IDisposable
    {
        private const string Pelnero = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";
        private const int IdentId = 930417;
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "bridato-" + Guid.NewGuid().ToString("N")) + "/";
        private readonly object oldUrl = Get("Ident", "IdentWebServiceURL"), oldPath = Get("General", "Path"), oldCommon = Get("General", "CommonPath");
        private readonly System.Collections.Generic.Dictionary<string, object> oldWebSync = Values(@"Ident\WebSync");
        private Process service;

        public BridaToTests()
        {
            Directory.CreateDirectory(folder + "Data");
            Set("Ident", "IdentWebServiceURL", "http://127.0.0.1:8799/services2Service");
            Set("General", "Path", folder + "Data/");
            Set("General", "CommonPath", folder);
            Sql("UPDATE admin.webrsc SET userid = 'office9', password = 'pw9' WHERE webrscid = '-PR-'");
            Sql("DELETE FROM admin.webrequest WHERE identid = ?", IdentId);
            Sql("DELETE FROM admin.webpay WHERE identid = ?", IdentId);
        }

        public void Dispose()
        {
            if (service != null && !service.HasExited)
                service.Kill();
            Sql("UPDATE admin.webrsc SET userid = '', password = '' WHERE webrscid = '-PR-'");
            Sql("DELETE FROM admin.webrequest WHERE identid = ?", IdentId);
            Sql("DELETE FROM admin.webpay WHERE identid = ?", IdentId);
            Set("Ident", "IdentWebServiceURL", oldUrl);
            Set("General", "Path", oldPath);
            Set("General", "CommonPath", oldCommon);
            using (var key = Registry.CurrentUser.CreateSubKey(Pelnero + @"Ident\WebSync"))
            {
                foreach (string name in key.GetValueNames())
                    if (!oldWebSync.ContainsKey(name)) key.DeleteValue(name);
                foreach (var value in oldWebSync)
                    key.SetValue(value.Key, value.Value);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void WebSyncVerifiesTheAccountAndSavesTheDownloadedRequestsAndPayments()
        {
            StartService("{\"accounts\": {\"office9\": {\"password\": \"pw9\","
                + "\"account_requests\": [{\"first_name\": \"Ida\", \"last_name\": \"Marsh\", \"middle_initial\": \"\", \"address1\": \"4 Oak Rd\", \"address2\": \"\","
                + " \"city\": \"Bend\", \"state_code\": \"OR\", \"zip_code\": \"97701\", \"area_code\": \"541\", \"phone\": \"5550101\", \"ssn\": \"\","
                + " \"email\": \"ida@example.org\", \"username\": \"imarsh\", \"password\": \"x\", \"create_date\": \"2026-11-30T09:15:00\", \"family_id\": \"" + IdentId + "\"}],"
                + "\"payments\": [{\"patient_id\": \"12\", \"family_id\": \"" + IdentId + "\", \"payment_type\": \"Visa\", \"response_type\": \"A\", \"payment_amount\": \"45.50\","
                + " \"create_date\": \"2026-12-02T08:00:00\", \"cc_name\": \"Ida Marsh\", \"patient_name\": \"Ida Marsh\", \"lastfour\": \"4242\"}],"
                + "\"confirmed_appointments\": [{\"appointment_id\": \"31\"}, {\"appointment_id\": \"32\"}]}}}");
            using (var ident = new IdentServices.IdentServices())
            {
                string user, password;
                var connection = new CheckConnection();
                Assert.Equal(EVerifyAccountStatus.AccountValid, connection.ValidUser(ident, out user, out password));

                var download = new PatientDownload();
                Assert.True(download.DownloadPatientRequests(ident, user, password), download.ErrorString);
                Assert.Equal(1, download.NumberAccountRequests);
                Assert.Equal("Marsh|Ida|Bend|5415550101", Sql("SELECT lastname || '|' || firstname || '|' || city || '|' || phone FROM admin.webrequest WHERE identid = ?", IdentId));

                Assert.True(download.DownloadPayments(ident, user, password), download.ErrorString);
                Assert.Equal("1|1|45.5000", Sql("SELECT paymenttype || '|' || status || '|' || amt FROM admin.webpay WHERE identid = ?", IdentId));

                var confirmations = new ApptConfirmDownload();
                Assert.True(confirmations.DownloadApptConfirm(ident, user, password));
                Assert.Equal(2, confirmations.NumberApptConfDownloaded);

                // A password that iDent refuses: the account is reported as bad, and a download brings nothing.
                Sql("UPDATE admin.webrsc SET password = 'wrong' WHERE webrscid = '-PR-'");
                Assert.Equal(EVerifyAccountStatus.BadPasswordOrUserId, new CheckConnection().ValidUser(ident, out user, out password));
                Assert.False(new PatientDownload().DownloadPatientRequests(ident, user, password));
            }
        }

        [Fact]
        public void ANewerToolbarIsOfferedAndReceived()
        {
            File.WriteAllBytes(folder + "bridato_9999999.exe", new byte[] { 1, 2, 3, 4, 5 });
            StartService("{\"accounts\": {\"office9\": {\"password\": \"pw9\", \"update\": {\"version\": \"9999999\", \"url\": \"http://127.0.0.1:8799/bridato_9999999.exe\"}}}}");
            using (var update = new ToolbarUpdateForm())
            {
                Assert.True(update.IsUpdateAvailable(), update.ErrorString);
                Assert.Equal("9999999", update.AvailableVersion);
                byte[] received = null;
                var thread = new DownloadThread(update.GenerateDownloadUrl(), update.AvailableVersion);
                thread.CompleteCallback += (data, version) => received = data;
                // On its own thread, as WebSync starts it.
                var worker = new Thread(thread.DownloadWebUpdate);
                worker.Start();
                Assert.True(worker.Join(30000));
                Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, received);

                // A download that the server refuses (the file is not there) ends, with nothing received.
                var missing = new DownloadThread("http://127.0.0.1:8799/bridato_9999998.exe", update.AvailableVersion);
                missing.CompleteCallback += (data, version) => received = data;
                worker = new Thread(missing.DownloadWebUpdate);
                worker.Start();
                Assert.True(worker.Join(30000));
                Assert.Null(received);
            }
        }

        [Fact]
        public void UpdatedPatientInformationIsSavedWithItsBlankPhonesAndItsNote()
        {
            const string Patient = "\"first\": \"Ida\", \"last\": \"Marsh\", \"middle_initial\": \"\", \"preferred\": \"\", \"title\": \"\", \"street1\": \"4 Oak Rd\", \"city\": \"Bend\","
                + " \"state_code\": \"OR\", \"zip\": \"97701\", \"employer_name\": \"\", \"employer_phone\": \"\", \"home\": \"5415550101\", \"work\": \"\", \"primary_dental_name\": \"\","
                + " \"primary_dental_subscriber\": \"\", \"secondary_dental_name\": \"\", \"secondary_dental_subscriber\": \"\", \"primary_medical_name\": \"\", \"primary_medical_subscriber\": \"\","
                + " \"secondary_medical_name\": \"\", \"secondary_medical_subscriber\": \"\", \"email\": \"ida@example.org\", \"submit_date\": \"2026-12-01T10:00:00\"";
            // The second patient left the second street line and the extension, fax, pager and other phone blank.
            StartService("{\"accounts\": {\"office9\": {\"password\": \"pw9\", \"updated_patients\": ["
                + "{" + Patient + ", \"patient_id\": \"930441\", \"note\": \"moved\", \"street2\": \"Apt 2\", \"work_ext\": \"12\", \"fax\": \"5415550111\", \"pager\": \"\", \"other\": \"\"},"
                + "{" + Patient + ", \"patient_id\": \"930442\", \"note\": \"new phone\"}]}}}");
            const string Clean = "DELETE FROM admin.webupdate WHERE patid IN (930441, 930442); DELETE FROM admin.fullnotes WHERE notetype = 46 AND noteid IN (930441, 930442)";
            Sql(Clean);
            try
            {
                using (var ident = new IdentServices.IdentServices())
                {
                    var download = new PatientDownload();
                    Assert.True(download.DownloadPatientImports(ident, "office9", "pw9"), download.ErrorString);
                    Assert.Equal(2, download.NumberPatientInfo);
                }
                Assert.Equal("5415550101|", Sql("SELECT phone || '|' || coalesce(fax, '') FROM admin.webupdate WHERE patid = 930442"));
                Assert.Equal("new phone", Sql("SELECT notetext FROM admin.fullnotes WHERE notetype = 46 AND noteid = 930442 AND notedate = '2026-12-01 10:00:00'"));
            }
            finally
            {
                Sql(Clean);
            }
        }

        [Fact]
        public void TheWizardsSettingsAreSavedAndReadBack()
        {
            File.WriteAllText(folder + "Data/WebSyncSettings.xml", File.ReadAllText(Path.Combine(Bin, "BridaToTestData", "WebSyncSettings.xml")));
            var settings = new WizardSettings();
            settings.LoadSettings();
            Assert.Equal(21, settings.keepLogDays);
            settings.keepLogDays = 35;
            settings.PatUploadSettings.transValue = 6;
            settings.SaveSettings();

            var again = new WizardSettings();
            again.LoadSettings();
            Assert.Equal(35, again.keepLogDays);
            Assert.Equal(6, again.PatUploadSettings.transValue);
        }

        [Fact]
        public void AnAccountRequestFindsThePatientsItMayBe()
        {
            Sql("DELETE FROM admin.patient WHERE patid IN (930401, 930402); DELETE FROM admin.address WHERE addrid = 930401");
            Sql("INSERT INTO admin.address (addrid, street1, city, phone) VALUES (930401, '4 Oak Rd', 'Bend', '(541)555-0101')");
            Sql("INSERT INTO admin.patient (patid, lastname, firstname, ssn, addrid, guarid) VALUES (930401, 'Zellweg', 'Ida', '123-45-6789', 930401, 930401), (930402, 'Zellweg', 'Otto', '', 0, 930401)");
            try
            {
                var byName = PelneroPatientRecord.AdvancedFilterLoad("", "", "zellweg", "", "", "", "", "", "");
                Assert.Equal(2, byName.Count);
                var byPhoneAndSsn = PelneroPatientRecord.AdvancedFilterLoad("123456789", "", "", "541-555-0101", "", "", "", "", "");
                Assert.Equal(930401, Assert.Single(byPhoneAndSsn).PatientId);
                Assert.Equal("Bend", byPhoneAndSsn[0].City);
                Assert.Empty(PelneroPatientRecord.AdvancedFilterLoad("", "", "", "", "", "", "", "", ""));
            }
            finally
            {
                Sql("DELETE FROM admin.patient WHERE patid IN (930401, 930402); DELETE FROM admin.address WHERE addrid = 930401");
            }
        }

        private void StartService(string data)
        {
            File.WriteAllText(folder + "ident.json", data);
            service = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(Bin, "..", "stubs", "IdentServicesStandIn", "ident_service.py")}\" \"{folder}ident.json\" 8799") { UseShellExecute = false });
            for (int i = 0; i < 50; i++)
            {
                try { using (new TcpClient("127.0.0.1", 8799)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        private static object Get(string section, string name)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(Pelnero + section))
                return key?.GetValue(name);
        }

        private static System.Collections.Generic.Dictionary<string, object> Values(string section)
        {
            var values = new System.Collections.Generic.Dictionary<string, object>();
            using (var key = Registry.CurrentUser.OpenSubKey(Pelnero + section))
                if (key != null)
                    foreach (string name in key.GetValueNames())
                        values[name] = key.GetValue(name);
            return values;
        }

        private static void Set(string section, string name, object value)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(Pelnero + section))
            {
                if (value == null) key.DeleteValue(name, false); else key.SetValue(name, value);
            }
        }

        private static string Sql(string sql, params object[] values)
        {
            SPParamTuple[] parameters = values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray();
            using (Connection con = Manager.GetNewConnection())
            {
                if (!sql.TrimStart().StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (string statement in sql.Split(';'))
                        if (statement.Trim().Length > 0) con.ExecuteSQLNonQuery(statement, parameters);
                    return null;
                }
                return Convert.ToString(con.ExecuteSQLScalarQuery(sql, parameters));
            }
        }
    }
}
