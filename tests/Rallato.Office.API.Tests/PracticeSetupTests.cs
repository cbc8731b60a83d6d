using System;
using System.Linq;
using System.Windows.Forms;
using Rallato.Office.API.PracticeSetup;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Xunit;

namespace Rallato.Office.API.Tests
{
    // Practice setup (262) as 278_interop starts it (PracticeSetupController.Launch): the window lists the
    // practice's providers, staff and operatories from the database.
    public class PracticeSetupTests
    {
        [Fact]
        public void PracticeSetupListsThePracticesProviders()
        {
            const string provider = "P262";
            using (var connection = Manager.GetNewConnection())
            {
                void Sql(string text, params object[] values) =>
                    connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
                void Clean()
                {
                    Sql("DELETE FROM admin.rsc WHERE rscid = ?", provider);
                    OfficeReportsTests.RemoveTestPractice(connection);
                }
                Clean();
                try
                {
                    Sql("INSERT INTO admin.rsc (rscid, rsctype, inactive, lastname, firstname) VALUES (?, 1, 0, 'Setup', 'Sue')", provider);
                    OfficeReportsTests.EnsurePractice(connection);
                    Rallato.POAssist.RallatoSysCache.Users.Refresh();
                    string[] listed = null;
                    EventHandler idle = null;
                    idle = (s, e) =>
                    {
                        var form = Application.OpenForms.OfType<PracticeSetupForm>().FirstOrDefault(f => f.Visible);
                        if (form == null)
                            return;
                        Application.Idle -= idle;
                        var viewModel = (PracticeSetupViewModel)typeof(Brivino.Gui.Mvvm.WinForms.BaseView<PracticeSetupViewModel>)
                            .GetField("ViewModel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
                        listed = viewModel.ProviderProvider.GetData().OfType<Rallato.POAssist.Provider>().Select(p => p.ProviderId).ToArray();
                        form.BeginInvoke(new Action(form.Close));
                    };
                    Application.Idle += idle;

                    PracticeSetupController.Launch();

                    Assert.NotNull(listed);
                    Assert.Contains(provider, listed);
                }
                finally
                {
                    Clean();
                }
            }
        }
    }
}
