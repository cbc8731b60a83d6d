using System;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Questionaire;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.Questionnaire.QForms;
using Rallato.Questionnaire.QForms.TabControls;
using Rallato.Questionnaire.Questions;
using Rallato.Questionnaire.Responses;
using Xunit;

namespace Rallato.Questionnaire.Tests
{
    /// <summary>056's Update Patient Information for an insurance question, over the practice database stand-in, under Xvfb.</summary>
    public class UpdateInsuranceTests : IDisposable
    {
        private readonly string _name = "QIns " + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly int _id = 5700000 + new Random().Next(9000) * 10;

        public UpdateInsuranceTests()
        {
            // A guarantor who is the subscriber of her own dental plan, with an employer.
            int pat = _id, carrier = _id + 1, insured = _id + 2, employer = _id + 3;
            Sql("INSERT INTO admin.employer (empid, name, street1, city, state, zipcode) VALUES (?, 'Acme Dental Supply', '1 Mill St', 'Salem', 'OR', '97301')", employer);
            Sql("INSERT INTO admin.inscarrier (insid, insconame, groupnum, street1, city, state, zipcode, insflag) VALUES (?, 'Delta Mutual', 'G-100', '9 Plan Ave', 'Portland', 'OR', '97201', 0)", carrier);
            Sql("INSERT INTO admin.v_insurance_plans (ins_id, ins_co_name, group_number, address_line1, city, state, zipcode, ins_flag) VALUES (?, 'Delta Mutual', 'G-100', '9 Plan Ave', 'Portland', 'OR', '97201', 0)", carrier);
            Sql("INSERT INTO admin.insured (insuredid, insplanid, inspartyid, ins, idnum) VALUES (?, ?, ?, 0, 'OLD-1')", insured, carrier, pat);
            Sql("INSERT INTO admin.v_insured (insured_id, ins_plan_id, ins_party_id, ins_type, id_num) VALUES (?, ?, ?, 0, 'OLD-1')", insured, carrier, pat);
            Sql("INSERT INTO admin.patient (patid, firstname, lastname, mi, guarid, famid, isguar, isheadofhouse, status, priminsuredid, priminsrel, empid, addrid) VALUES (?, 'Ines', 'Insured', 'Q', ?, ?, true, true, 1, ?, 1, ?, 0)", pat, pat, pat, insured, employer);
            Sql("INSERT INTO admin.v_patient (patient_id, patient_guid, first_name, last_name, mi, guar_id, status, primdentalinsuredid, employer_id, address_line1, city, state, zipcode) VALUES (?, ?, 'Ines', 'Insured', 'Q', ?, 1, ?, ?, '4 Oak Ln', 'Salem', 'OR', '97301')", pat, "g" + pat, pat, insured, employer);
        }

        public void Dispose()
        {
            Sql("DELETE FROM admin.pq_response WHERE responsesetuniqueid IN (SELECT responsesetuniqueid FROM admin.pq_responseset WHERE formuniqueid IN (SELECT formuniqueid FROM admin.pq_form WHERE formname = ?))", _name);
            Sql("DELETE FROM admin.pq_responseset WHERE formuniqueid IN (SELECT formuniqueid FROM admin.pq_form WHERE formname = ?)", _name);
            Sql("DELETE FROM admin.pq_formquest WHERE formuniqueid IN (SELECT formuniqueid FROM admin.pq_form WHERE formname = ?)", _name);
            Sql("DELETE FROM admin.pq_form WHERE formname = ?", _name);
            Sql("DELETE FROM admin.v_patient WHERE patient_id = ?", _id);
            Sql("DELETE FROM admin.patient WHERE patid = ?", _id);
            Sql("DELETE FROM admin.v_insured WHERE insured_id = ?", _id + 2);
            Sql("DELETE FROM admin.insured WHERE insuredid = ?", _id + 2);
            Sql("DELETE FROM admin.v_insurance_plans WHERE ins_id IN (?, ?)", _id + 1, _id + 4);
            Sql("DELETE FROM admin.inscarrier WHERE insid IN (?, ?)", _id + 1, _id + 4);
            Sql("DELETE FROM admin.employer WHERE empid = ?", _id + 3);
        }

        private static void Sql(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
        }

        private static string Scalar(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                return Convert.ToString(con.ExecuteSQLScalarQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray())).Trim();
        }

        private static void FindAll<T>(Control parent, System.Collections.Generic.List<T> found) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T match)
                    found.Add(match);
                FindAll(child, found);
            }
        }

        [Fact]
        public void InsuranceAnswersMovedToTheFamilyFileAreWrittenOnUpdate()
        {
            var form = new Questionnaire { Name = _name, isActive = true, RespondentType = EQFormRespondentTypes.Patient };
            Question question = Question.CreateQuestion(EQResponseType.PriDentInsAll);
            question.QuestionText = "Primary dental insurance";
            form.Questions.Add(question);
            Assert.True(form.Save());
            ResponseSet responses = ResponseSet.CreatePatientResponseSet(form.UniqueId, new Rallato.POAssist.Patient(_id));
            var answers = (QuestionInsurance)responses.Questions.Single();
            answers.AddDefaultPatientValues(new Rallato.POAssist.Patient(_id));
            answers.Insured_ID = new ResponseString("NEW-77", 86);
            answers.Insurance_Group = new ResponseString("G-900", 87);
            responses.ResponseDate = DateTime.Now;
            Assert.True(responses.Save());

            using (var dialog = new UpdatePatientInfoFormEx(new Rallato.POAssist.Patient(_id), responses))
            {
                Assert.Equal(1, dialog.TabCount);
                dialog.Show();
                var tabs = new System.Collections.Generic.List<UpdatePatientInfoInsuranceAll>();
                FindAll(dialog, tabs);
                UpdatePatientInfoInsuranceAll tab = tabs.Single();
                Assert.Equal("Delta Mutual", tab.UpdatePatientInfoControlSearchInsurance.RightTextboxText);
                var grids = new System.Collections.Generic.List<UpdatePatientInfoControl>();
                FindAll(tab, grids);
                foreach (UpdatePatientInfoControl grid in grids)
                    grid.MoveAllButtonPress();
                // The tab asks before it writes: answer its question Yes.
                var yes = new Timer { Interval = 200 };
                yes.Tick += (s, e) =>
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != dialog && f.Modal).ToArray())
                        open.DialogResult = DialogResult.Yes;
                };
                yes.Start();
                tab.updateButton_Click(tab, EventArgs.Empty);
                yes.Stop();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            Assert.Equal("NEW-77", Scalar("SELECT id_num FROM admin.v_insured WHERE insured_id = ?", _id + 2));
            Assert.Equal("G-900", Scalar("SELECT groupnum FROM admin.inscarrier WHERE insid = ?", _id + 1));
            Assert.True(ResponseSet.LoadResponseSet(responses.UniqueId).PatientInfoHasUpdated);
        }

        [Theory]
        [InlineData(EQResponseType.PriDentInsBrief)]
        [InlineData(EQResponseType.PriDentInsAll)]
        public void ACarrierPickedOnTheTabBecomesThePlanOfTheInsured(EQResponseType type)
        {
            Sql("INSERT INTO admin.inscarrier (insid, insconame, insflag) VALUES (?, 'Aetna Plans', 0)", _id + 4);
            Sql("INSERT INTO admin.v_insurance_plans (ins_id, ins_co_name, ins_flag) VALUES (?, 'Aetna Plans', 0)", _id + 4);
            var form = new Questionnaire { Name = _name, isActive = true, RespondentType = EQFormRespondentTypes.Patient };
            Question question = Question.CreateQuestion(type);
            question.QuestionText = "Primary dental insurance";
            form.Questions.Add(question);
            Assert.True(form.Save());
            ResponseSet responses = ResponseSet.CreatePatientResponseSet(form.UniqueId, new Rallato.POAssist.Patient(_id));
            ((QuestionInsurance)responses.Questions.Single()).AddDefaultPatientValues(new Rallato.POAssist.Patient(_id));
            responses.ResponseDate = DateTime.Now;
            Assert.True(responses.Save());

            using (var dialog = new UpdatePatientInfoFormEx(new Rallato.POAssist.Patient(_id), responses))
            {
                dialog.Show();
                var tabs = new System.Collections.Generic.List<UpdatePatientInfoTabBase>();
                FindAll(dialog, tabs);
                // What the carrier search leaves behind: the carrier, and on the full tab its box marked as changed.
                var carrier = new Rallato.POAssist.Insurance.DentalCarrier(_id + 4);
                if (tabs.Single() is UpdatePatientInfoInsuranceAll all)
                {
                    all.SearchInsuranceCarrier = carrier;
                    all.UpdatePatientInfoControlSearchInsurance.RightTextbox.BackColor = all.UpdatePatientInfoControlSearchInsurance.UpdatePatientInfoControl.LIGHTGREEN;
                }
                else
                    ((UpdatePatientInfoInsuranceBrief)tabs.Single()).SearchInsuranceCarrier = carrier;
                var yes = new Timer { Interval = 200 };
                yes.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f != dialog && f.Modal).ToList().ForEach(f => f.DialogResult = DialogResult.Yes);
                yes.Start();
                tabs.Single().updateButton_Click(tabs.Single(), EventArgs.Empty);
                yes.Stop();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            Assert.Equal((_id + 4).ToString(), Scalar("SELECT insplanid FROM admin.insured WHERE insuredid = ?", _id + 2));
            Assert.Equal((_id + 4).ToString(), Scalar("SELECT ins_plan_id FROM admin.v_insured WHERE insured_id = ?", _id + 2));
        }
    }
}
