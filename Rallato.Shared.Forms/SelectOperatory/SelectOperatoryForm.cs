using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Persist;
using Rallato.PORep.Misc;

namespace Rallato.Shared.Forms.SelectOperatory
{
    /// <summary>Picks one operatory of the practice (admin.operatory_view), as "id  title".</summary>
    public class SelectOperatoryForm : PickListForm
    {

        private SelectOperatoryForm(string currentId)
            : base("Select Operatory", new Size(280, 320), false)
        {

            foreach (RscOpRecord op in EntityCollection<RscOpRecord>.LoadAll().OrderBy(o => o.RscId))
                _list.Items.Add(new Item(op));
            _list.SelectedItem = _list.Items.Cast<Item>().FirstOrDefault(i => string.Equals(i.Id, currentId, StringComparison.OrdinalIgnoreCase));
            if (_list.SelectedIndex < 0 && _list.Items.Count > 0)
                _list.SelectedIndex = 0;
        }

        /// <summary>Shows the operatories with the current one selected; OK gives the picked one's id.</summary>
        public static DialogResult Launch(string currentId, ref string operatoryId)
        {
            using (var form = new SelectOperatoryForm(currentId))
            {
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK && form._list.SelectedItem != null)
                    operatoryId = ((Item)form._list.SelectedItem).Id;
                else if (result == DialogResult.OK)
                    result = DialogResult.Cancel;
                return result;
            }
        }

        private sealed class Item
        {
            public readonly string Id;
            private readonly string _title;

            public Item(RscOpRecord op)
            {
                Id = (op.RscId ?? string.Empty).Trim();
                _title = op.Title;
            }

            public override string ToString()
            {
                return Id + "  " + _title;
            }
        }
    }
}
