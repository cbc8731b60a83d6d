using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Rallato.Common.Questionaire;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Questionnaire;
using Rallato.Questionnaire.Conversions;
using Rallato.Questionnaire.Questions;
using Xunit;

namespace Rallato.Questionnaire.Tests
{
    /// <summary>The questionnaire model (074) over the practice database stand-in (db/setup.sh must have run).</summary>
    public class QuestionnaireTests : IDisposable
    {
        private readonly string _name = "QTest " + Guid.NewGuid().ToString("N").Substring(0, 8);

        public void Dispose()
        {
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery("DELETE FROM admin.pq_formquest WHERE formuniqueid IN (SELECT formuniqueid FROM admin.pq_form WHERE formname LIKE ?)", new SPParamTuple("@n", _name + "%"));
                con.ExecuteSQLNonQuery("DELETE FROM admin.pq_form WHERE formname LIKE ?", new SPParamTuple("@n", _name + "%"));
            }
        }

        private Questionnaire SavedForm(params EQResponseType[] types)
        {
            return SavedForm(_name, types);
        }

        private Questionnaire SavedForm(string name, params EQResponseType[] types)
        {
            Questionnaire q = new Questionnaire { Name = name, isActive = true };
            foreach (EQResponseType type in types)
            {
                Question question = Question.CreateQuestion(type);
                question.QuestionText = "Q " + type;
                q.Questions.Add(question);
            }
            Assert.True(q.Save());
            return q;
        }

        [Fact]
        public void SavedFormReloadsAndRoundTripsThroughXml()
        {
            Questionnaire saved = SavedForm(EQResponseType.YesNo, EQResponseType.NoteText, EQResponseType.DateText);
            Questionnaire loaded = new Questionnaire(saved.UniqueId);
            Assert.Equal(new[] { EQResponseType.YesNo, EQResponseType.NoteText, EQResponseType.DateText }, loaded.Questions.Select(x => x.Type).ToArray());

            string xml = new QuestionnaireToXml().BuildXml(loaded);
            Assert.Contains("Q YesNo", xml);
            Questionnaire back = XmlToQuestionnaire.GetQuestionnaire(xml);
            Assert.Equal(loaded.Questions.Select(x => x.Type).ToArray(), back.Questions.Select(x => x.Type).ToArray());
            Assert.Equal(loaded.Questions.Select(x => x.QuestionText).ToArray(), back.Questions.Select(x => x.QuestionText).ToArray());
        }

        [Fact]
        public void QuestionsRemovedFromASavedFormStayRemoved()
        {
            Questionnaire form = SavedForm(EQResponseType.YesNo, EQResponseType.NoteText);
            form.Questions.Clear();
            form.Save();
            Assert.Empty(new Questionnaire(form.UniqueId).Questions);
        }

        [Fact]
        public void ResponseSetRoundTripsThroughJson()
        {
            ResponseSet blank = ResponseSet.CreateBlankResponseSet(SavedForm(EQResponseType.YesNo, EQResponseType.ShortText));
            string json = new QuestionnaireToJSON().Build(blank, false, true);
            Assert.Contains("Q ShortText", json);
            ResponseSet back = new QuestionnaireToJSON().ReadResponseSet(new MemoryStream(Encoding.UTF8.GetBytes(json)));
            Assert.Equal(json, new QuestionnaireToJSON().Build(back, false, true));
        }

        [Fact]
        public void PageIsConvertedToPdfWithPageNumbersAndNonHttpAddressesAreRefused()
        {
            HTMLToPDF.HTMLToPDFObject pdfObject = new HTMLToPDF.HTMLToPDFObject { ShowPageNumbers = true, URL = "file:///etc/hostname" };
            byte[] pdf;
            int length = 0;
            Assert.False(HTMLToPDF.GetInstance().Convert(pdfObject, out pdf, ref length));

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:47891/");
            listener.Start();
            Thread server = new Thread(() =>
            {
                HttpListenerContext context = listener.GetContext();
                byte[] page = Encoding.UTF8.GetBytes("<html><body><h1>Medical History</h1><p>Allergies: none</p></body></html>");
                context.Response.OutputStream.Write(page, 0, page.Length);
                context.Response.Close();
            });
            server.Start();
            pdfObject.URL = "http://127.0.0.1:47891/q.html";
            Assert.True(HTMLToPDF.GetInstance().Convert(pdfObject, out pdf, ref length));
            server.Join();
            listener.Stop();
            string text = Encoding.ASCII.GetString(pdf);
            Assert.StartsWith("%PDF", text);
            Assert.Equal(pdf.Length, length);
            Assert.Contains("(Medical History)", text);
            Assert.Contains("(Page 1 of 1)", text);
        }

        [Fact]
        public void FormsWithHealthHistoryQuestionsAreReplacedByANewVersion()
        {
            Questionnaire withHistory = SavedForm(_name + "(2)", EQResponseType.HealthHistoryYesNo, EQResponseType.NoteText);
            Questionnaire plain = SavedForm(EQResponseType.YesNo);

            Questionnaire.UpdateQuestionnairesWithMedicalAlertQuestions();

            Assert.False(new Questionnaire(withHistory.UniqueId).isActive);
            Assert.True(new Questionnaire(plain.UniqueId).isActive);
            using (Connection con = Manager.GetNewConnection())
            {
                object id = con.ExecuteSQLScalarQuery("SELECT formuniqueid FROM admin.pq_form WHERE formname = ? AND isactive", new SPParamTuple("@n", _name + "(3)"));
                Questionnaire copy = new Questionnaire(Convert.ToInt32(id));
                Assert.Equal(new[] { EQResponseType.MedicalAlerts, EQResponseType.NoteText }, copy.Questions.Select(x => x.Type).ToArray());
                Assert.NotEqual(withHistory.Questions[0].UniqueID, copy.Questions[0].UniqueID);
                Assert.Equal(withHistory.Questions[1].UniqueID, copy.Questions[1].UniqueID);
            }
        }

        [Fact]
        public void PatientResponseSetIsPrefilledFromTheFamilyFile()
        {
            int patId = 7400000 + new Random().Next(90000);
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery("INSERT INTO admin.patient (patid, firstname, lastname, guarid, famid, besttime, ssn) VALUES (?, 'Quinn', 'Questa', ?, ?, 'Mornings', '123-45-6789')",
                    new SPParamTuple("@p", patId), new SPParamTuple("@g", patId), new SPParamTuple("@f", patId));
            }
            try
            {
                Questionnaire form = SavedForm(EQResponseType.PatientAll);
                ResponseSet responses = ResponseSet.CreatePatientResponseSet(form.UniqueId, new Rallato.POAssist.Patient(patId));
                QuestionPatient question = (QuestionPatient)responses.Questions.Single();
                Assert.Equal("Quinn", question.FirstName.Value);
                Assert.Equal("Questa", question.LastName.Value);
                Assert.Equal("Mornings", question.BestTimeToCall.Value);
            }
            finally
            {
                using (Connection con = Manager.GetNewConnection())
                {
                    con.ExecuteSQLNonQuery("DELETE FROM admin.patient WHERE patid = ?", new SPParamTuple("@p", patId));
                }
            }
        }
    }
}
