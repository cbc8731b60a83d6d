using System.Linq;
using System.Windows.Forms;
using Pelnero.BillingStatements.DataAccess.Daos;
using Rallato.Persist.Core;
using Rallato.Shared.Forms;
using Xunit;

namespace Pelnero.BillingStatements.DataAccess.Tests
{
    /// <summary>
    /// The statement history's guarantor pick through Shared.Forms' patient picker, answered by a timer:
    /// Kit Pickerkid (904381) is picked, and the guarantor flavor gives back her guarantor Gail Pickerguar (904380).
    /// </summary>
    public class SelectGuarantorDaoTests : System.IDisposable
    {
        static void Sql(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql);
        }

        public SelectGuarantorDaoTests()
        {
            Dispose();
            Sql(@"INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, mi, addrid, emailaddr, pager, priminsuredid, secinsuredid, primmedinsuredid, secmedinsuredid)
                  VALUES (904380, 904380, 904380, true, 0, 'Pickerguar', 'Gail', '', 0, '', '', 0, 0, 0, 0),
                         (904381, 904380, 904380, false, 0, 'Pickerkid', 'Kit', '', 0, '', '', 0, 0, 0, 0)");
        }

        public void Dispose()
        {
            Sql("DELETE FROM admin.patient WHERE patid BETWEEN 904380 AND 904381");
        }

        static void Answer(string lastName, DialogResult result)
        {
            var timer = new Timer { Interval = 300 };
            timer.Tick += delegate
            {
                var picker = Application.OpenForms.OfType<SelectPatientForm>().FirstOrDefault();
                if (picker == null)
                    return;
                timer.Stop();
                picker.Controls.OfType<TextBox>().Single().Text = lastName;
                picker.DialogResult = result;
            };
            timer.Start();
        }

        [Fact]
        public void PickingADependentGivesHerGuarantorAndCancelGivesNone()
        {
            Answer("Pickerkid", DialogResult.OK);
            var guarantor = new SelectGuarantorDao().Execute(0);
            Assert.Equal(904380, guarantor.Id);
            Assert.Equal("Pickerguar", guarantor.LastName);

            Answer("Pickerkid", DialogResult.Cancel);
            Assert.Null(new SelectGuarantorDao().Execute(904381));
        }
    }
}
