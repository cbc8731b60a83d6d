using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Common.Questionaire;
using Rallato.Controls.RallatoUltraGrid;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Questionaire;
using Rallato.Questionnaire.HTTP;
using Rallato.Questionnaire.Questions;
using Xunit;

namespace Rallato.Questionnaire.Tests
{
    /// <summary>277's setup dialogs and the questionnaire pages, over the practice database stand-in, under Xvfb.</summary>
    public class QSetupTests : IDisposable
    {
        private readonly string _name = "QSetup " + Guid.NewGuid().ToString("N").Substring(0, 8);

        public void Dispose()
        {
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery("DELETE FROM admin.pq_formquest WHERE formuniqueid IN (SELECT formuniqueid FROM admin.pq_form WHERE formname LIKE ?)", new SPParamTuple("@n", _name + "%"));
                con.ExecuteSQLNonQuery("DELETE FROM admin.pq_form WHERE formname LIKE ?", new SPParamTuple("@n", _name + "%"));
            }
        }

        private Questionnaire SavedForm(string name, DateTime versionDate, params EQResponseType[] types)
        {
            Questionnaire q = new Questionnaire { Name = name, isActive = true, VersionDate = versionDate, RespondentType = EQFormRespondentTypes.Patient };
            foreach (EQResponseType type in types)
            {
                Question question = Question.CreateQuestion(type);
                question.QuestionText = name + " " + type;
                q.Questions.Add(question);
            }
            Assert.True(q.Save());
            return q;
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static void Call(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        private static string[] ListedNames(QSetupForm form)
        {
            RallatoUltraGrid grid = Field<RallatoUltraGrid>(form, "DUGQuestionnairesGrid");
            return grid.UltraGrid.Rows.Select(r => ((QFormRecord)r.ListObject).FormName).ToArray();
        }

        [Fact]
        public void SetupListsActiveFormsNewestFirstAndInactiveOnesOnlyWhenAsked()
        {
            Questionnaire older = SavedForm(_name + " A", DateTime.Now.AddYears(5), EQResponseType.YesNo);
            Questionnaire newer = SavedForm(_name + " B", DateTime.Now.AddYears(6), EQResponseType.ShortText);
            older.SetInactive(null);

            using (QSetupForm form = new QSetupForm(new HTTPManager()))
            {
                form.Show();
                string[] names = ListedNames(form);
                Assert.Equal(_name + " B", names[0]);
                Assert.DoesNotContain(_name + " A", names);

                Field<CheckBox>(form, "checkBox1").Checked = true;
                Call(form, "ListQuestionnaires");
                Assert.Contains(_name + " A", ListedNames(form));
            }
        }

        [Fact]
        public void FormSetupSavesTheRenamedFormAndEditsOnlyTheSimpleQuestionTypes()
        {
            Questionnaire saved = SavedForm(_name, DateTime.Now, EQResponseType.YesNo, EQResponseType.PatientName, EQResponseType.BodyText);
            CategoryManager categories = new CategoryManager();
            bool added = categories.GetCategoryCount() == 0 && categories.AddCategory();
            try
            {
                Questionnaire edited = new Questionnaire(saved.UniqueId) { NewFormTypes = EQNewFormTypes.EditSameVersion };
                ConstructorInfo ctor = typeof(QFormSetupDialog).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic).Single();
                using (Form dialog = (Form)ctor.Invoke(new object[] { new HTTPManager(), edited, categories, null }))
                {
                    dialog.Show();
                    DataGridView grid = Field<DataGridView>(dialog, "QuestionsGrid");
                    Button edit = Field<Button>(dialog, "EditQuestionButton");
                    bool[] editable = Enumerable.Range(0, 3).Select(i =>
                    {
                        grid.CurrentCell = grid.Rows[i].Cells[0];
                        Call(dialog, "EnableEditButton");
                        return edit.Enabled;
                    }).ToArray();
                    Assert.Equal(new[] { true, false, true }, editable);

                    Field<TextBox>(dialog, "FormNameTextBox").Text = "  " + _name + " renamed ";
                    Call(dialog, "CloseButton_Click", null, EventArgs.Empty);
                    Assert.Equal(DialogResult.OK, dialog.DialogResult);
                }
                Questionnaire reloaded = new Questionnaire(saved.UniqueId);
                Assert.Equal(_name + " renamed", reloaded.Name);
                Assert.Equal(new[] { EQResponseType.YesNo, EQResponseType.PatientName, EQResponseType.BodyText }, reloaded.Questions.Select(q => q.Type).ToArray());
            }
            finally
            {
                if (added)
                    categories.DeleteCategory(categories.CurrentCategory, null);
            }
        }

        /// <summary>Edit Form on a form without responses, a new version chosen, the setup dialog cancelled: the form stays listed active, as it stays in the database.</summary>
        [Fact]
        public void CancelledNewVersionLeavesTheFormListedActive()
        {
            Questionnaire saved = SavedForm(_name, DateTime.Now.AddYears(7), EQResponseType.YesNo);
            CategoryManager categories = new CategoryManager();
            bool added = categories.GetCategoryCount() == 0 && categories.AddCategory();
            try
            {
                using (QSetupForm form = new QSetupForm(new HTTPManager()))
                using (Timer timer = new Timer { Interval = 300 })
                {
                    form.Show();
                    Call(form, "SetActiveQRow", saved.UniqueId);
                    timer.Tick += delegate
                    {
                        foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                        {
                            if (open is QSetupForms.EditQFormOptionsForm options && options.DialogResult == DialogResult.None)
                            {
                                options.Controls.OfType<RadioButton>().Last().Checked = true;
                                options.DialogResult = DialogResult.OK;
                            }
                            else if (open is QFormSetupDialog setup && setup.Visible && setup.DialogResult == DialogResult.None)
                                setup.DialogResult = DialogResult.Cancel;
                        }
                    };
                    timer.Start();
                    Call(form, "EditFormButton_Click", null, EventArgs.Empty);
                    timer.Stop();

                    RallatoUltraGrid grid = Field<RallatoUltraGrid>(form, "DUGQuestionnairesGrid");
                    Assert.True(grid.UltraGrid.Rows.Select(r => (QFormRecord)r.ListObject).Single(r => r.FormUniqueId == saved.UniqueId).IsActive);
                    Assert.True(new Questionnaire(saved.UniqueId).isActive);
                }
            }
            finally
            {
                if (added)
                    categories.DeleteCategory(categories.CurrentCategory, null);
            }
        }

        [Fact]
        public void NewCategoriesGetTheNextIdAndAFreeName()
        {
            CategoryManager categories = new CategoryManager();
            Assert.True(categories.AddCategory());
            Category first = categories.CurrentCategory;
            Assert.True(categories.AddCategory());
            Category second = categories.CurrentCategory;
            try
            {
                Assert.True(first.ID > 0);
                Assert.Equal(first.ID + 1, (int)second.ID);
                Assert.NotEqual(first.Description, second.Description);
                Assert.Equal(new[] { first.ID, second.ID }, new CategoryManager().GetCategories().Select(c => c.ID).Where(id => id >= first.ID).ToArray());
            }
            finally
            {
                Assert.True(categories.DeleteCategory(second, null));
                Assert.True(categories.DeleteCategory(first, null));
            }
        }

        [Fact]
        public void FormPageIsServedWithThePracticeHeaderAndGoneOnceRemoved()
        {
            QFormProperties properties = new QFormProperties();
            string website = properties.WebAddress;
            properties.WebAddress = "www." + _name.Replace(" ", "") + ".test";
            HTTPRequestHandler.ReInitializeStaticData();
            try
            {
                HTTPManager manager = new HTTPManager();
                HTTPRequestHandler handler = HTTPRequestHandler.GetInstance(manager);
                ResponseSet blank = ResponseSet.CreateBlankResponseSet(SavedForm(_name, DateTime.Now, EQResponseType.YesNo, EQResponseType.ShortText, EQResponseType.HeaderText));
                int key = handler.AddCachedReference(blank);
                string url = HTTPServer.Instance(0, handler).URL + handler.BuildHTMLUrl(key, true, false);

                string page = new WebClient().DownloadString(url);
                Assert.Contains(properties.WebAddress, page);
                Assert.Contains(_name + " YesNo</label> <label><input type=\"radio\"", page);
                Assert.Contains(_name + " ShortText</label> <input name=", page);
                Assert.Contains(_name + " HeaderText</label></div>", page);

                Assert.True(handler.RemoveCachedReference(key));
                WebException gone = Assert.Throws<WebException>(() => new WebClient().DownloadString(url));
                Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)gone.Response).StatusCode);
            }
            finally
            {
                properties.WebAddress = website;
                HTTPRequestHandler.ReInitializeStaticData();
            }
        }
    }
}
