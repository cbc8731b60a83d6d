using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.Persist.Common;
using Rallato.Persist.Core;

namespace Rallato.Rx.Tests
{
    /// <summary>
    /// A patient with a prescriber and the practice's heading (its '-PR-' row, which db/setup.sh makes) in the
    /// practice database stand-in; every row goes again on Dispose, and the heading is set back.
    /// </summary>
    internal sealed class RxTestData : IDisposable
    {
        public RxTestData(short status = 1)
        {
            var random = new Random();
            PatId = 8100000 + random.Next(800000);
            ProvId = "Q" + random.Next(100, 999);
            PatGuid = Guid.NewGuid().ToString();
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery("INSERT INTO admin.patient (patid, firstname, lastname, mi, patguid, guarid, famid, status, provid1, birthdate) VALUES (?, 'Ann', 'Lee', 'M', ?, ?, ?, ?, ?, '1980-04-02')",
                    new SPParamTuple("@p", PatId), new SPParamTuple("@g", PatGuid), new SPParamTuple("@u", PatId), new SPParamTuple("@f", PatId), new SPParamTuple("@s", status), new SPParamTuple("@r", ProvId));
                con.ExecuteSQLNonQuery("INSERT INTO admin.v_patient (patient_id, patient_guid, first_name, last_name, mi, address_line1, city, state, zipcode, home_phone, birth_date, gender, status, pri_provider_id) VALUES (?, ?, 'Ann', 'Lee', 'M', '12 Elm St', 'Salem', 'OR', '97301', '555-0101', '1980-04-02', 2, ?, ?)",
                    new SPParamTuple("@p", PatId), new SPParamTuple("@g", PatGuid), new SPParamTuple("@s", status), new SPParamTuple("@r", ProvId));
                con.ExecuteSQLNonQuery("INSERT INTO admin.rsc (rscid, rsctype, inactive, title, firstname, mi, lastname) VALUES (?, 1, 0, 'DDS', 'Bo', 'K', 'Chan')", new SPParamTuple("@r", ProvId));
                con.ExecuteSQLNonQuery("INSERT INTO admin.provider_view (provid, provtype, firstname, mi, lastname, title, drugid, stateid, rxprescribernum, provnum, otherid, inactive) VALUES (?, 1, 'Bo', 'K', 'Chan', 'DDS', 'BC1234563', 'OR-778', 'P-55', 'N-9', 'DPS-3', false)", new SPParamTuple("@r", ProvId));
                con.ExecuteSQLNonQuery("INSERT INTO admin.v_provider (provider_id, first_name, last_name, npi) VALUES (?, 'Bo', 'Chan', '1234567893')", new SPParamTuple("@r", ProvId));
                con.ExecuteSQLNonQuery("UPDATE admin.rsc SET practicename = 'Salem Dental', street1 = '1 Main St', city = 'Salem', state = 'OR', zipcode = '97301', phone = '555-0100' WHERE rscid = '-PR-'", null);
            }
            RallatoSysCache.Users.Refresh();
        }

        public int PatId { get; }
        public string ProvId { get; }
        public string PatGuid { get; }

        /// <summary>A patient prescription written straight into admin.rxrec; its id.</summary>
        public int AddPrescription(string drug, string description, int refills)
        {
            using (Connection con = Manager.GetNewConnection())
            {
                return Convert.ToInt32(con.ExecuteSQLScalarQuery("INSERT INTO admin.rxrec (rxguid, istemplate, isstandard, createdate, rxdate, drugname, descript, dispense, refills, dispenseaswritten, sigtext, notetext, provid, patid) VALUES " +
                    "(?, false, true, '2026-01-05', '2026-01-05', ?, ?, '30 tablets', ?, false, 'One tablet three times a day', 'With food', ?, ?) RETURNING rxid",
                    new SPParamTuple("@g", Guid.NewGuid().ToString()), new SPParamTuple("@d", drug), new SPParamTuple("@t", description), new SPParamTuple("@n", refills), new SPParamTuple("@r", ProvId), new SPParamTuple("@p", PatId)));
            }
        }

        public object Scalar(string sql, params object[] values)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLScalarQuery(sql, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());
        }

        public void Dispose()
        {
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery("DELETE FROM admin.rxrec WHERE patid = ? OR drugname LIKE ?", new SPParamTuple("@p", PatId), new SPParamTuple("@d", "Test " + PatId + "%"));
                con.ExecuteSQLNonQuery("DELETE FROM admin.erxmedicine WHERE patid = ?", new SPParamTuple("@p", PatId));
                con.ExecuteSQLNonQuery("DELETE FROM admin.patient WHERE patid = ?", new SPParamTuple("@p", PatId));
                con.ExecuteSQLNonQuery("DELETE FROM admin.v_patient WHERE patient_id = ?", new SPParamTuple("@p", PatId));
                con.ExecuteSQLNonQuery("DELETE FROM admin.rsc WHERE rscid = ?", new SPParamTuple("@r", ProvId));
                con.ExecuteSQLNonQuery("UPDATE admin.rsc SET title = NULL, practicename = '', street1 = '', street2 = '', city = '', state = '', zipcode = '', phone = '', id1 = '', statementinfo = 0 WHERE rscid = '-PR-'", null);
                con.ExecuteSQLNonQuery("DELETE FROM admin.provider_view WHERE provid = ?", new SPParamTuple("@r", ProvId));
                con.ExecuteSQLNonQuery("DELETE FROM admin.v_provider WHERE provider_id = ?", new SPParamTuple("@r", ProvId));
            }
            RallatoSysCache.Users.Refresh();
        }

        /// <summary>The text of a message box's form and its button of that text, clicked.</summary>
        public static string Answer(Form box, string button)
        {
            Field<Button[]>(box, "buttons").First(b => b != null && b.Text.Replace("&", string.Empty) == button).PerformClick();
            return Field<string>(box, "msgbox_text");
        }

        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Runs start (which opens a modal dialog) and, each time the application goes idle, hands the
        /// first visible form of type F not handled yet to its step; steps may open further dialogs.
        /// </summary>
        public static void Drive(Action start, params (Type form, Action<Form> step)[] steps)
        {
            int next = 0;
            EventHandler idle = null;
            idle = (s, e) =>
            {
                if (next >= steps.Length) return;
                // typeof(MessageBox) stands for the message box's own form.
                Type wanted = steps[next].form;
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible &&
                    (wanted == typeof(MessageBox) ? f.GetType().Name == "MessageBoxForm" : wanted.IsInstanceOfType(f)));
                if (form == null) return;
                var step = steps[next++].step;
                step(form);
            };
            Application.Idle += idle;
            try
            {
                start();
            }
            finally
            {
                Application.Idle -= idle;
            }
            if (next < steps.Length)
                throw new InvalidOperationException("Step " + next + " never came: no " + steps[next].form.Name + " was shown.");
        }
    }
}
