using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Persist.Core;
using Rallato.POAssist;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// Picks one patient of the practice: the patients whose last name starts with the text typed, as
    /// "Last, First M." with their id.
    /// </summary>
    public partial class SelectPatientForm : PickListForm
    {

        private SelectPatientForm()
            : base("Select Patient", new Size(340, 380), true)
        {
            _search.TextChanged += delegate { Fill(_search.Text); };
            Fill(string.Empty);
        }

        /// <summary>
        /// Shows the picker; patient is the one picked (an empty patient when none was) and isSelected
        /// tells whether one was. The user id is the logged-in user's, as the callers pass it.
        /// </summary>
        public static void Launch(out Patient patient, out bool isSelected, string userId)
        {
            patient = new Patient();
            isSelected = false;
            using (var form = new SelectPatientForm())
            {
                if (form.ShowDialog() != DialogResult.OK || form._list.SelectedItem == null)
                    return;
                patient = new Patient(((Item)form._list.SelectedItem).Id);
                isSelected = patient.PatientId != 0;
            }
        }

        private void Fill(string lastNameStart)
        {
            _list.BeginUpdate();
            _list.Items.Clear();
            using (Connection connection = Manager.GetNewConnection())
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT patid, lastname, firstname, mi FROM admin.patient WHERE UPPER(lastname) LIKE ? ORDER BY lastname, firstname";
                    IDbDataParameter name = command.CreateParameter();
                    name.ParameterName = "@lastname";
                    name.Value = (lastNameStart ?? string.Empty).Trim().ToUpperInvariant() + "%";
                    command.Parameters.Add(name);
                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            _list.Items.Add(new Item(Convert.ToInt32(reader.GetValue(0)), Part(reader, 1), Part(reader, 2), Part(reader, 3)));
                    }
                }
            }
            if (_list.Items.Count > 0)
                _list.SelectedIndex = 0;
            _list.EndUpdate();
        }

        private static string Part(IDataReader reader, int column)
        {
            return reader.IsDBNull(column) ? string.Empty : Convert.ToString(reader.GetValue(column)).Trim();
        }

        private sealed class Item
        {
            public readonly int Id;
            private readonly string _name;

            public Item(int id, string last, string first, string middle)
            {
                Id = id;
                _name = last + ", " + first + (string.IsNullOrEmpty(middle) ? string.Empty : " " + middle + ".");
            }

            public override string ToString()
            {
                return _name + "  (" + Id + ")";
            }
        }
    }
}
