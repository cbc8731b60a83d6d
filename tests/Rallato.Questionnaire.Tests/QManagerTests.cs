using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Common.Questionaire;
using Rallato.Controls.Welvavel;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Questionnaire.QForms.TabControls;
using Rallato.Questionnaire.Questions;
using Rallato.Questionnaire.Responses;
using Xunit;

namespace Rallato.Questionnaire.Tests
{
    /// <summary>056's manager form and the dialogs it opens, over the practice database stand-in, under Xvfb.</summary>
    public class QManagerTests : IDisposable
    {
        private readonly string _name = "QMgr " + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly int _patId = 5600000 + new Random().Next(90000);

        public QManagerTests()
        {
            Sql("INSERT INTO admin.patient (patid, firstname, lastname, mi, guarid, famid, isguar, isheadofhouse, status) VALUES (?, 'Mara', 'Manager', 'Q', ?, ?, true, true, 1)", _patId, _patId, _patId);
            Sql("INSERT INTO admin.v_patient (patient_id, patient_guid, first_name, last_name, mi, guar_id, status, home_phone) VALUES (?, ?, 'Mara', 'Manager', 'Q', ?, 1, '5550001111')", _patId, "g" + _patId, _patId);
        }

        public void Dispose()
        {
            Sql("DELETE FROM admin.pq_response WHERE responsesetuniqueid IN (SELECT responsesetuniqueid FROM admin.pq_responseset WHERE formuniqueid IN (SELECT formuniqueid FROM admin.pq_form WHERE formname LIKE ?))", _name + "%");
            Sql("DELETE FROM admin.pq_responseset WHERE formuniqueid IN (SELECT formuniqueid FROM admin.pq_form WHERE formname LIKE ?)", _name + "%");
            Sql("DELETE FROM admin.pq_formquest WHERE formuniqueid IN (SELECT formuniqueid FROM admin.pq_form WHERE formname LIKE ?)", _name + "%");
            Sql("DELETE FROM admin.pq_form WHERE formname LIKE ?", _name + "%");
            Sql("DELETE FROM admin.v_patient WHERE patient_id = ? OR guar_id = ?", _patId, _patId);
            Sql("DELETE FROM admin.patient WHERE patid = ? OR guarid = ?", _patId, _patId);
        }

        private static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
        }

        private static object Scalar(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLScalarQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
        }

        private Questionnaire SavedForm(string name, short monthsToExpire, params EQResponseType[] types)
        {
            var form = new Questionnaire { Name = _name + " " + name, isActive = true, RespondentType = EQFormRespondentTypes.Patient, ExpirationTimeSpan = monthsToExpire };
            foreach (EQResponseType type in types)
            {
                Question question = Question.CreateQuestion(type);
                question.QuestionText = name + " " + type;
                form.Questions.Add(question);
            }
            Assert.True(form.Save());
            return form;
        }

        private ResponseSet Answered(Questionnaire form, DateTime date)
        {
            ResponseSet responses = ResponseSet.CreatePatientResponseSet(form.UniqueId, new Rallato.POAssist.Patient(_patId));
            responses.ResponseDate = date;
            Assert.True(responses.Save());
            return responses;
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static T Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T found)
                    return found;
                T inner = Find<T>(child);
                if (inner != null)
                    return inner;
            }
            return null;
        }

        // A completed questionnaire prints (074's page) with the answers saved for it.
        [Fact]
        public void PrintedCompletedQuestionnaireCarriesItsAnswers()
        {
            Questionnaire form = SavedForm("Print", 0, EQResponseType.YesNo, EQResponseType.ShortText);
            ResponseSet responses = ResponseSet.CreatePatientResponseSet(form.UniqueId, new Rallato.POAssist.Patient(_patId));
            ((QuestionYesNo)responses.Questions[0]).Response.Value = 1;
            ((QuestionSimple)responses.Questions[1]).Response.Value = "Penicillin";
            Assert.True(responses.Save());

            string page = Rallato.Questionnaire.HTTP.HTTPRequestHandler.BuildPage(ResponseSet.LoadResponseSet(responses.UniqueId), true);
            Assert.Contains("value=\"Yes\" checked", page);
            Assert.Contains("value=\"Penicillin\"", page);
        }

        [Fact]
        public void PatientViewGroupsResponsesAsExpiredCompletedOrNoResponses()
        {
            Questionnaire expiring = SavedForm("Yearly", 1, EQResponseType.YesNo);
            Questionnaire lasting = SavedForm("Once", 0, EQResponseType.ShortText);
            SavedForm("Never", 0, EQResponseType.NoteText);
            Answered(expiring, DateTime.Now.AddMonths(-2));
            Answered(lasting, DateTime.Now);

            using (var form = new QManagerForm())
            {
                Field<Rallato.POAssist.Patient>(form, "m_selectedPatient").Select(_patId);
                form.RespondentState = ERespondentState.ResponsesForPatient;

                WelvavelControl list = Field<WelvavelControl>(form, "patientListView");
                Func<object, string> ours = row =>
                {
                    string formName = ((Rallato.PORep.Questionaire.QPatientResponses)row).FormName ?? string.Empty;
                    return formName.StartsWith(_name + " ") ? formName.Substring(_name.Length + 1) : null;
                };
                var titles = list.OLVGroups.ToDictionary(g => g.Header, g => g.Items.Select(i => ours(i.RowObject)).Where(n => n != null).ToArray());
                Assert.Equal(new[] { "Yearly" }, titles["Expired"]);
                Assert.Equal(new[] { "Once" }, titles["Completed"]);
                Assert.Contains("Never", titles["No Responses"]);
            }
        }

        [Fact]
        public void NewResponsesTypedInQFormAreSavedAsANewSubmission()
        {
            Questionnaire form = SavedForm("Visit", 0, EQResponseType.ShortText);
            ResponseSet responses = ResponseSet.CreatePatientResponseSet(form.UniqueId, new Rallato.POAssist.Patient(_patId));
            responses.ResponseDate = DateTime.Now;
            var http = new HTTPManager();
            using (var dialog = new QForm(EQUsabilityMode.New, responses, "Manager, Mara", http))
            {
                dialog.Show();
                DataGridView grid = Find<DataGridView>(dialog);
                grid.Rows[0].Cells[1].Value = "Sore gum";
                Find<FlowLayoutPanel>(dialog).Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            Assert.NotEqual(0, responses.UniqueId);
            Assert.Equal("Sore gum", Convert.ToString(Scalar("SELECT responseinfo FROM admin.pq_response WHERE responsesetuniqueid = ?", responses.UniqueId)));
        }

        [Fact]
        public void UpdatePatientInformationWritesTheMovedAnswersToTheFamilyFile()
        {
            Questionnaire form = SavedForm("Demographics", 0, EQResponseType.PatientAll);
            ResponseSet responses = ResponseSet.CreatePatientResponseSet(form.UniqueId, new Rallato.POAssist.Patient(_patId));
            var answers = (QuestionPatient)responses.Questions.Single();
            answers.HomePhone = new ResponseString("5550002222", (short)QuestionPatient.ResponseType.HomePhone);
            answers.Street1 = new ResponseString("7 Birch Rd", (short)QuestionPatient.ResponseType.Street1);
            responses.ResponseDate = DateTime.Now;
            Assert.True(responses.Save());

            using (var dialog = new UpdatePatientInfoFormEx(new Rallato.POAssist.Patient(_patId), responses))
            {
                Assert.Equal(1, dialog.TabCount);
                dialog.Show();
                var tab = Find<UpdateResponsiblePartyInfo>(dialog);
                tab.MoveAllDifferencesToFamfileDataGrid();
                tab.updateButton_Click(tab, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            Assert.Equal("5550002222", Convert.ToString(Scalar("SELECT home_phone FROM admin.v_patient WHERE patient_id = ?", _patId)));
            Assert.Equal("7 Birch Rd", Convert.ToString(Scalar("SELECT address_line1 FROM admin.v_patient WHERE patient_id = ?", _patId)));
            Assert.True(ResponseSet.LoadResponseSet(responses.UniqueId).PatientInfoHasUpdated);
        }

        // The medical alert tab: alerts moved to the Family File are added to the health history, and
        // Inactivate opens 063's AddItemForm (bound by name: HealthHistory.dll references this assembly).
        [Fact]
        public void MedicalAlertsMovedToTheFamilyFileAreAddedAndInactivateOpensTheHealthHistoryEditor()
        {
            int itemId = _patId;
            Sql("INSERT INTO admin.hhitem (itemid, hhtype, description, status, showinquestionaire, critical, popup, olddefid) VALUES (?, 1, 'QMgr asthma', true, true, false, false, 0)", itemId);
            try
            {
                Questionnaire form = SavedForm("Alerts", 0, EQResponseType.MedicalAlerts);
                ResponseSet responses = ResponseSet.CreatePatientResponseSet(form.UniqueId, new Rallato.POAssist.Patient(_patId));
                var alerts = (QuestionHealthHistory)responses.Questions.Single();
                alerts.SetAlerts("QMgr asthma[" + itemId + "]");
                alerts.Alerts[0].IsSelected = true;
                responses.ResponseDate = DateTime.Now;
                Assert.True(responses.Save());
                using (var dialog = new UpdatePatientInfoFormEx(new Rallato.POAssist.Patient(_patId), responses))
                {
                    Assert.Equal(1, dialog.TabCount);
                    dialog.Show();
                    var tab = Find<UpdatePatientInfoMedAlerts>(dialog);
                    var control = tab.UpdatePatientInfoMedAlertsControl;
                    control.GetType().GetMethod("moveAllButton_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { control, EventArgs.Empty });
                    tab.updateButton_Click(tab, EventArgs.Empty);
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                    Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM admin.hhlinkpat_item WHERE patid = ? AND hhitemid = ? AND status", _patId, itemId)));

                    string opened = null;
                    var timer = new Timer { Interval = 300 };
                    timer.Tick += delegate
                    {
                        Form editor = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().FullName == "HealthHistory.AddItemForm");
                        if (editor == null)
                            return;
                        timer.Stop();
                        opened = editor.GetType().Assembly.GetName().Name;
                        editor.DialogResult = DialogResult.Cancel;
                    };
                    timer.Start();
                    control.DataGridViewFamFile.Rows[0].Selected = true;
                    control.GetType().GetMethod("InactivateButton_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { control, EventArgs.Empty });
                    Assert.Equal("HealthHistory", opened);
                }
            }
            finally
            {
                Sql("DELETE FROM admin.hhlinkpat_item WHERE patid = ?", _patId);
                Sql("DELETE FROM admin.hhitem WHERE itemid = ?", itemId);
            }
        }

        [Fact]
        public void NewPatientJoinsTheGuarantorsFamilyOrHeadsANewOne()
        {
            var member = new Rallato.POAssist.Patient { LastName = "Manager", FirstName = "Kit" };
            Assert.True(NewPatient.CreateNewPatient(ref member, DateTime.Today, ENewPatientType.NewPatient, _patId));
            var head = new Rallato.POAssist.Patient { LastName = "Manager", FirstName = "Lou" };
            Assert.True(NewPatient.CreateNewPatient(ref head, DateTime.Today, ENewPatientType.CreateNewFamily, _patId));
            try
            {
                Assert.Equal("Kit", member.FirstName);
                Assert.Equal(_patId, Convert.ToInt32(Scalar("SELECT guarid FROM admin.patient WHERE patid = ?", member.PatientId)));
                Assert.Equal(head.PatientId, Convert.ToInt32(Scalar("SELECT guarid FROM admin.patient WHERE patid = ?", head.PatientId)));
            }
            finally
            {
                Sql("DELETE FROM admin.v_patient WHERE patient_id IN (?, ?)", member.PatientId, head.PatientId);
                Sql("DELETE FROM admin.patient WHERE patid IN (?, ?)", member.PatientId, head.PatientId);
            }
        }
    }
}
