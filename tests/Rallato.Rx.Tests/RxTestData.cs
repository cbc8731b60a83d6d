using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.Persist.Core;

namespace Rallato.Rx.Tests
{
    /// <summary>
    /// A patient with a prescriber and the practice's heading row in the practice database stand-in
    /// (db/setup.sh must have run); every row goes again on Dispose.
    /// </summary>
    internal sealed class RxTestData : IDisposable
    {
        private readonly bool _practiceAdded;

        public RxTestData(short status = 1)
        {
            var random = new Random();
            PatId = 8100000 + random.Next(800000);
            ProvId = "Q" + random.Next(100, 999);
            PatGuid = Guid.NewGuid().ToString();
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery($"INSERT INTO admin.patient (patid, firstname, lastname, mi, patguid, guarid, famid, status, provid1, birthdate) VALUES ({PatId}, 'Ann', 'Lee', 'M', '{PatGuid}', {PatId}, {PatId}, {status}, '{ProvId}', '1980-04-02')", null);
                con.ExecuteSQLNonQuery($"INSERT INTO admin.v_patient (patient_id, patient_guid, first_name, last_name, mi, address_line1, city, state, zipcode, home_phone, birth_date, gender, status, pri_provider_id) VALUES ({PatId}, '{PatGuid}', 'Ann', 'Lee', 'M', '12 Elm St', 'Salem', 'OR', '97301', '555-0101', '1980-04-02', 2, {status}, '{ProvId}')", null);
                con.ExecuteSQLNonQuery($"INSERT INTO admin.rsc (rscid, rsctype, inactive, title, firstname, mi, lastname) VALUES ('{ProvId}', 1, 0, 'DDS', 'Bo', 'K', 'Chan')", null);
                con.ExecuteSQLNonQuery($"INSERT INTO admin.provider_view (provid, provtype, firstname, mi, lastname, title, drugid, stateid, rxprescribernum, provnum, otherid, inactive) VALUES ('{ProvId}', 1, 'Bo', 'K', 'Chan', 'DDS', 'BC1234563', 'OR-778', 'P-55', 'N-9', 'DPS-3', false)", null);
                con.ExecuteSQLNonQuery($"INSERT INTO admin.v_provider (provider_id, first_name, last_name, npi) VALUES ('{ProvId}', 'Bo', 'Chan', '1234567893')", null);
                if (Convert.ToInt32(con.ExecuteSQLScalarQuery("SELECT count(*) FROM admin.rsc WHERE rscid = '-PR-'")) == 0)
                {
                    con.ExecuteSQLNonQuery("INSERT INTO admin.rsc (rscid, rsctype, practicename, street1, city, state, zipcode, phone) VALUES ('-PR-', 0, 'Salem Dental', '1 Main St', 'Salem', 'OR', '97301', '555-0100')", null);
                    _practiceAdded = true;
                }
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
                    $"('{Guid.NewGuid()}', false, true, '2026-01-05', '2026-01-05', '{drug}', '{description}', '30 tablets', {refills}, false, 'One tablet three times a day', 'With food', '{ProvId}', {PatId}) RETURNING rxid"));
            }
        }

        public object Scalar(string sql)
        {
            using (Connection con = Manager.GetNewConnection())
                return con.ExecuteSQLScalarQuery(sql);
        }

        public void Dispose()
        {
            using (Connection con = Manager.GetNewConnection())
            {
                con.ExecuteSQLNonQuery($"DELETE FROM admin.rxrec WHERE patid = {PatId} OR drugname LIKE 'Test {PatId}%'", null);
                con.ExecuteSQLNonQuery($"DELETE FROM admin.erxmedicine WHERE patid = {PatId}", null);
                con.ExecuteSQLNonQuery($"DELETE FROM admin.patient WHERE patid = {PatId}", null);
                con.ExecuteSQLNonQuery($"DELETE FROM admin.v_patient WHERE patient_id = {PatId}", null);
                con.ExecuteSQLNonQuery($"DELETE FROM admin.rsc WHERE rscid = '{ProvId}'" + (_practiceAdded ? " OR rscid = '-PR-'" : string.Empty), null);
                con.ExecuteSQLNonQuery($"DELETE FROM admin.provider_view WHERE provid = '{ProvId}'", null);
                con.ExecuteSQLNonQuery($"DELETE FROM admin.v_provider WHERE provider_id = '{ProvId}'", null);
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
