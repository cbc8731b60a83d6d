using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.PORep;

namespace Rallato.Shared.Forms
{
    /// <summary>The employer finder: the practice's employers whose name starts with the search text; OK fills the one picked.</summary>
    public partial class SelectEmployer : PickListForm
    {
        private SelectEmployer()
            : base("Select Employer", new Size(400, 340), true)
        {
            _search.TextChanged += delegate { Find(); };
            Find();
        }

        private void Find()
        {
            _list.Items.Clear();
            using (var connection = Rallato.Persist.Core.Manager.GetNewConnection())
            {
                foreach (EmployerRecord record in connection.GetEntitiesAdHoc<EmployerRecord>("Name LIKE ?", new[] { "@Name" },
                    new object[] { _search.Text.Trim() + "%" }).OrderBy(e => e.Name))
                {
                    _list.Items.Add(new Item(record));
                }
            }
            if (_list.Items.Count > 0)
                _list.SelectedIndex = 0;
        }

        /// <summary>Shows the finder; on OK the employer is the one picked (IsValid), else it stays as it was.</summary>
        public static void Launch(ref Employer employer)
        {
            using (var form = new SelectEmployer())
            {
                if (form.ShowDialog() == DialogResult.OK && form._list.SelectedItem is Item item)
                    employer = new Employer(item.Record.EmployerId);
            }
        }

        private sealed class Item
        {
            public Item(EmployerRecord record) { Record = record; }

            public EmployerRecord Record { get; }

            public override string ToString() => Record.Name;
        }
    }
}
