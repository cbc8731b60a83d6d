using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Persist.Core;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// Picks a guarantor (a patient who is his own account's guarantor) whose last name starts with the text
    /// typed, listed as "Last, First (id)", starting on the account of the patient passed in.
    /// </summary>
    public class SelectGuarantor : PickListForm
    {

        private SelectGuarantor(int startGuarantorId)
            : base("Select Guarantor", new Size(340, 380), true)
        {
            _search.TextChanged += delegate { Fill(_search.Text, 0); };
            Fill(string.Empty, startGuarantorId);
        }

        /// <summary>
        /// Shows the picker; guarantorId comes in as a patient of the account to start on and goes out as
        /// the guarantor picked (unchanged when none is).
        /// </summary>
        public static void Launch(ref int guarantorId)
        {
            using (var form = new SelectGuarantor(guarantorId))
            {
                if (form.ShowDialog() == DialogResult.OK && form._list.SelectedItem != null)
                    guarantorId = ((Item)form._list.SelectedItem).Id;
            }
        }

        private void Fill(string lastNameStart, int startPatientId)
        {
            _list.BeginUpdate();
            _list.Items.Clear();
            int startGuarantor = 0;
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT patid, lastname, firstname, (SELECT p.guarid FROM admin.patient p WHERE p.patid = ?) FROM admin.patient WHERE patid = guarid AND UPPER(lastname) LIKE ? ORDER BY lastname, firstname";
                    IDbDataParameter start = command.CreateParameter();
                    start.ParameterName = "@patid";
                    start.Value = startPatientId;
                    command.Parameters.Add(start);
                    IDbDataParameter name = command.CreateParameter();
                    name.ParameterName = "@lastname";
                    name.Value = (lastNameStart ?? string.Empty).Trim().ToUpperInvariant() + "%";
                    command.Parameters.Add(name);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            _list.Items.Add(new Item(Convert.ToInt32(reader.GetValue(0)), Convert.ToString(reader.GetValue(1)).Trim() + ", " + Convert.ToString(reader.GetValue(2)).Trim()));
                            if (!reader.IsDBNull(3))
                                startGuarantor = Convert.ToInt32(reader.GetValue(3));
                        }
                    }
                }
            }
            for (int i = 0; i < _list.Items.Count; i++)
                if (((Item)_list.Items[i]).Id == startGuarantor)
                    _list.SelectedIndex = i;
            if (_list.SelectedIndex < 0 && _list.Items.Count > 0)
                _list.SelectedIndex = 0;
            _list.EndUpdate();
        }

        private sealed class Item
        {
            public readonly int Id;
            private readonly string _name;

            public Item(int id, string name)
            {
                Id = id;
                _name = name;
            }

            public override string ToString()
            {
                return _name + "  (" + Id + ")";
            }
        }
    }
}
