using System;
using System.Reflection;
using System.Windows.Forms;
using Rallato.Persist.Core;
using Xunit;

namespace Rallato.BridaTo.BraroTix.Tests
{
    /// <summary>The review of a patient's downloaded information changes (ImportInformationBaseForm), posted as its Post button does.</summary>
    public class ImportInformationTests
    {
        private static void Sql(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                con.ExecuteSQLNonQuery(sql);
        }

        private static object Scalar(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                con.Open();
                using (var cmd = con.CreateCommand())
                {
                    cmd.CommandText = sql;
                    return cmd.ExecuteScalar();
                }
            }
        }

        private const string Clean = "DELETE FROM admin.webupdate WHERE webupdid = 930531; DELETE FROM admin.patient WHERE patid = 930531; DELETE FROM admin.v_patient WHERE patient_id = 930531; " +
            "DELETE FROM admin.address WHERE addrid = 930531; DELETE FROM admin.appt WHERE patid = 930531";

        [Fact]
        public void PostedChangesReachThePatientAndItsAppointmentsAndTheRequestGoes()
        {
            Sql(Clean);
            Sql("INSERT INTO admin.address (addrid, street1, street2, city, state, zipcode, phone) VALUES (930531, '1 Old St', '', 'Bend', 'OR', '97701', '5415550100')");
            Sql("INSERT INTO admin.patient (patid, guarid, famid, isguar, status, lastname, firstname, mi, addrid) VALUES (930531, 930531, 930531, true, 1, 'Reviewa', 'Rita', '', 930531)");
            Sql("INSERT INTO admin.v_patient (patient_id, last_name, first_name, address_line1, city, state, zipcode, home_phone) VALUES (930531, 'Reviewa', 'Rita', '1 Old St', 'Bend', 'OR', '97701', '5415550100')");
            Sql("INSERT INTO admin.appt (apptid, patid, patname, phone) VALUES (930531, 930531, 'Reviewa, Rita', '5415550100')");
            Sql("INSERT INTO admin.webupdate (webupdid, newpatflag, patid, submitted, updated, lastname, firstname, mi, prefname, title, street1, street2, city, state, zipcode, emailaddr, phone, " +
                "workphone, workext, fax, pager, otherphone, empname, empstreet1, empstreet2, empcity, empzipcode, empphone, empstate, priminssubscriber, priminscarrier, secinssubscriber, secinscarrier, " +
                "primmedinssubscriber, primmedinscarrier, secmedinssubscriber, secmedinscarrier, note, noteflag) VALUES (930531, 0, 930531, LOCALTIMESTAMP, 0, 'Reviewb', 'Rita', '', 'Ri', 'Dr', " +
                "'2 New St', '', 'Bend', 'OR', '97702', 'rita@example.com', '5415550100', '', '12', '5415550111', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', '', 0, 0)");
            try
            {
                using (var form = new ImportInformationBaseForm())
                {
                    form.Show();
                    Application.DoEvents();
                    typeof(ImportInformationBaseForm).GetMethod("Post_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
                    form.Close();
                }
                Assert.Equal("Reviewb", Convert.ToString(Scalar("SELECT lastname FROM admin.patient WHERE patid = 930531")).Trim());
                Assert.Equal("Dr|Ri|5415550111|12", Convert.ToString(Scalar("SELECT title || '|' || preferred_name || '|' || fax || '|' || work_ext FROM admin.v_patient WHERE patient_id = 930531")));
                Assert.Equal("Reviewb, Rita", Convert.ToString(Scalar("SELECT patname FROM admin.appt WHERE apptid = 930531")));
                Assert.Null(Scalar("SELECT webupdid FROM admin.webupdate WHERE webupdid = 930531"));
            }
            finally
            {
                Sql(Clean);
            }
        }
    }
}
