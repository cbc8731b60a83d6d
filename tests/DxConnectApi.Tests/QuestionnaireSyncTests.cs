using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using Rallato.Common.Questionaire;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Questionnaire;
using Rallato.Questionnaire.Questions;
using Xunit;
using Db = Rallato.Persist.Core.Manager;

namespace DxConnectApi.Tests
{
    /// <summary>
    /// WebSync's (224) questionnaire upload and download, which read and save the questionnaires through 214's Manager,
    /// against the iDent stand-in (stubs/IdentServicesStandIn, on 8783, named by the setting Ident\IdentWebServiceURL)
    /// and the practice database stand-in; the practice's data folder (General\CommonPath) is a temporary one.
    /// </summary>
    public class QuestionnaireSyncTests : IDisposable
    {
        private const string Pelnero = @"Software\Pelnero Dental Systems, Inc.\Pelnero\";
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "dxconnect-" + Guid.NewGuid().ToString("N")) + "/";
        private readonly int patId = new Random().Next(940000, 949999);
        private readonly string formName = "DxQ " + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly object oldUrl = Get("Ident", "IdentWebServiceURL"), oldCommon = Get("General", "CommonPath");
        private readonly Questionnaire form;
        private Process service;

        public QuestionnaireSyncTests()
        {
            Directory.CreateDirectory(folder + "Data");
            Set("Ident", "IdentWebServiceURL", "http://127.0.0.1:8783/services2Service");
            Set("General", "CommonPath", folder);
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, provid1) VALUES (?, ?, ?, true, 1, 'Quill', 'Nora', 'DDS9')", patId, patId, patId);
            Sql("INSERT INTO admin.appt (apptid, patid, apptdate, timehr, timemin, provid) VALUES (?, ?, ?, 9, 30, 'DDS9')", patId, patId, DateTime.Today.AddDays(1));
            form = new Questionnaire { Name = formName, isActive = true };
            foreach (EQResponseType type in new[] { EQResponseType.YesNo, EQResponseType.ShortText })
            {
                Question question = Question.CreateQuestion(type);
                question.QuestionText = "Q " + type;
                form.Questions.Add(question);
            }
            Assert.True(form.Save());
        }

        public void Dispose()
        {
            if (service != null && !service.HasExited)
                service.Kill();
            Sql("DELETE FROM admin.pq_response WHERE responsesetuniqueid IN (SELECT responsesetuniqueid FROM admin.pq_responseset WHERE formuniqueid = ?)", form.UniqueId);
            Sql("DELETE FROM admin.pq_responseset WHERE formuniqueid = ?", form.UniqueId);
            Sql("DELETE FROM admin.pq_question WHERE questionuniqueid IN (SELECT questionuniqueid FROM admin.pq_formquest WHERE formuniqueid = ?)", form.UniqueId);
            Sql("DELETE FROM admin.pq_formquest WHERE formuniqueid = ?", form.UniqueId);
            Sql("DELETE FROM admin.pq_form WHERE formuniqueid = ?", form.UniqueId);
            Sql("DELETE FROM admin.appt WHERE apptid = ?", patId);
            Sql("DELETE FROM admin.patient WHERE patid = ?", patId);
            Set("Ident", "IdentWebServiceURL", oldUrl);
            Set("General", "CommonPath", oldCommon);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TheFormsOfTomorrowsPatientsAreUploaded()
        {
            StartService("{\"accounts\": {\"office7\": {\"password\": \"pw7\"}}}");
            string forms = form.FormId.ToString();
            object upload = Create("UploadFuncs.PatQuestUpload", "<ALL>", "<ALL>", DateTime.Today.ToShortDateString(), DateTime.Today.AddDays(2).ToShortDateString(),
                "ALL", "ALL", "ALL", forms, forms, false, "Please fill in", "Welcome");
            using (var ident = new Rallato.BridaTo.BraroTix.IdentServices.IdentServices())
                Assert.True((bool)Invoke(upload, "UploadQuests", ident, "office7", "pw7"), (string)Invoke(upload, "get_ErrorString"));
            // The last payload sent is the one for the patients of record: the form as 214 reads it for tomorrow's patient.
            string sent = Unzip(File.ReadAllBytes(folder + "office7.questionnaires.bin"));
            Assert.Contains("<patID>" + patId + "</patID>", sent);
            Assert.Contains("<formname>" + formName + "</formname>", sent);
            Assert.Contains("<text>Q ShortText</text>", sent);
        }

        [Fact]
        public void TheFilledInFormsOfAPatientAndOfANewOneAreSaved()
        {
            // As filled in on the portal: the forms that 214 gives for the patient and as a blank one, answered.
            string answered = DxConnectApi.Manager.GetQuestionnaire(form.UniqueId, patId).Replace("<text>Q ShortText</text>", "<text>Q ShortText</text><response>Peanuts</response>");
            string answeredNew = DxConnectApi.Manager.GetBlankQuestionnaire(form.UniqueId).Replace("<text>Q ShortText</text>", "<text>Q ShortText</text><response>Pollen</response>");
            string responses = "<PatientQuestionnaires>"
                + "<QuestionnaireData><patID>" + patId + "</patID><apptDate>" + DateTime.Today.AddDays(1) + "</apptDate><patGUID></patGUID>" + answered + "</QuestionnaireData>"
                + "<QuestionnaireData><patID>0</patID><apptDate>" + DateTime.Today.AddDays(1) + "</apptDate><patGUID>NP-" + patId + "</patGUID><firstName>Olga</firstName><lastName>Stark</lastName>"
                + answeredNew + "</QuestionnaireData></PatientQuestionnaires>";
            StartService("{\"accounts\": {\"office7\": {\"password\": \"pw7\", \"questionnaire_responses\": " + Newtonsoft.Json.JsonConvert.ToString(responses) + "}}}");

            object download = Create("UploadFuncs.PatQuestDownload");
            using (var ident = new Rallato.BridaTo.BraroTix.IdentServices.IdentServices())
                Assert.True((bool)Invoke(download, "DownloadQuests", ident, "office7", "pw7"), (string)Invoke(download, "get_ErrorString"));
            Assert.Equal(2, (int)Invoke(download, "get_NumberQuestsDownloaded"));
            Assert.Equal("", (string)Invoke(download, "get_ErrorString"));

            Assert.Equal("Peanuts", Sql("SELECT r.responseinfo FROM admin.pq_response r JOIN admin.pq_responseset s ON s.responsesetuniqueid = r.responsesetuniqueid WHERE s.formuniqueid = ? AND s.respondentpatid = ? AND r.responseinfo = 'Peanuts'", form.UniqueId, patId));
            // A new patient's name is kept with the answers.
            Assert.Equal("Olga|Pollen|Stark", Sql("SELECT string_agg(r.responseinfo, '|' ORDER BY r.responseinfo) FROM admin.pq_response r JOIN admin.pq_responseset s ON s.responsesetuniqueid = r.responsesetuniqueid WHERE s.formuniqueid = ? AND s.newpatguid = ?", form.UniqueId, "NP-" + patId));
        }

        private static string Unzip(byte[] data)
        {
            using (var zip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (var reader = new StreamReader(zip))
                return reader.ReadToEnd();
        }

        private static object Create(string type, params object[] args)
        {
            return Activator.CreateInstance(typeof(Rallato.BridaTo.BraroTix.IdentServices.IdentServices).Assembly.GetType("Rallato.BridaTo.BraroTix." + type, true), args);
        }

        private static object Invoke(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Array.ConvertAll(args, a => a.GetType()), null).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        private void StartService(string data)
        {
            File.WriteAllText(folder + "ident.json", data);
            service = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(Bin, "..", "stubs", "IdentServicesStandIn", "ident_service.py")}\" \"{folder}ident.json\" 8783") { UseShellExecute = false });
            for (int i = 0; i < 50; i++)
            {
                try { using (new TcpClient("127.0.0.1", 8783)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
        }

        private static object Get(string section, string name)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(Pelnero + section))
                return key?.GetValue(name);
        }

        private static void Set(string section, string name, object value)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(Pelnero + section))
            {
                if (value == null) key.DeleteValue(name, false); else key.SetValue(name, value);
            }
        }

        private static object Sql(string sql, params object[] values)
        {
            SPParamTuple[] parameters = values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray();
            using (Connection con = Db.GetNewConnection())
            {
                if (sql.StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
                    return con.ExecuteSQLScalarQuery(sql, parameters);
                con.ExecuteSQLNonQuery(sql, parameters);
                return null;
            }
        }
    }
}
