using System;
using System.IO;
using System.Linq;
using Rallato.Common.Questionaire;
using Rallato.Persist.Core;
using Rallato.Questionnaire;
using Rallato.Questionnaire.Questions;
using Xunit;

namespace QuestionnaireUtility.Tests
{
    /// <summary>The form utility's export and import over the practice database stand-in (db/setup.sh must have run).</summary>
    public class QUtilityFormTests : IDisposable
    {
        private readonly string _name = "QUtil " + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string _file = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(_file);
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery("DELETE FROM admin.pq_formquest WHERE formuniqueid IN (SELECT formuniqueid FROM admin.pq_form WHERE formname LIKE ?)", new Rallato.Persist.Common.SPParamTuple("@name", _name + "%"));
                con.ExecuteSQLNonQuery("DELETE FROM admin.pq_form WHERE formname LIKE ?", new Rallato.Persist.Common.SPParamTuple("@name", _name + "%"));
            }
        }

        [Fact]
        public void ExportedFormsImportAsNewFormsAndOtherFilesAreRefused()
        {
            Questionnaire form = new Questionnaire { Name = _name, isActive = true };
            foreach (EQResponseType type in new[] { EQResponseType.HeaderText, EQResponseType.YesNo })
            {
                Question question = Question.CreateQuestion(type);
                question.QuestionText = "Q " + type;
                form.Questions.Add(question);
            }
            Assert.True(form.Save());

            QUtilityForm.Export(new[] { form.UniqueId }, _file);
            string[] lines = File.ReadAllLines(_file);
            Assert.Equal(2, lines.Length);
            Assert.Contains("\"version\":\"1\"", lines[0]);

            Assert.Equal(1, QUtilityForm.Import(_file));
            using (Connection con = Manager.GetNewConnection())
            {
                object id = con.ExecuteSQLScalarQuery("SELECT MAX(formuniqueid) FROM admin.pq_form WHERE formname = ?", new Rallato.Persist.Common.SPParamTuple("@name", _name));
                Questionnaire imported = new Questionnaire(Convert.ToInt32(id));
                Assert.NotEqual(form.UniqueId, imported.UniqueId);
                Assert.Equal(new[] { "Q HeaderText", "Q YesNo" }, imported.Questions.Select(q => q.QuestionText).ToArray());
                Assert.NotEqual(form.Questions[1].UniqueID, imported.Questions[1].UniqueID);
            }

            File.WriteAllLines(_file, new[] { lines[0].Replace("\"version\":\"1\"", "\"version\":\"0\"") , lines[1] });
            Assert.Throws<InvalidDataException>(() => QUtilityForm.Import(_file));
        }
    }
}
