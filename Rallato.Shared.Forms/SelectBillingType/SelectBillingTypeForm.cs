using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Persist;
using Rallato.PORep.Misc;

namespace Rallato.Shared.Forms.SelectBillingType
{
    /// <summary>
    /// Picks one of the practice's billing types (admin.fulldef rows of type BillingType), listed as
    /// "2 - Insurance", or "&lt;ALL&gt;" (type 0: no bound).
    /// </summary>
    public class SelectBillingTypeForm : PickListForm
    {
        public const string AllString = "<ALL>";
        private readonly List<DefBillingTypeRecord> _types;

        public SelectBillingTypeForm()
            : base("Select Billing Type", new Size(280, 320), false)
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            _types = EntityCollection<DefBillingTypeRecord>.LoadAll().Cast<DefBillingTypeRecord>().OrderBy(t => t.DefId).ToList();
            _list.Items.Add(AllString);
            foreach (DefBillingTypeRecord type in _types)
                _list.Items.Add(type.NumberedDescription);
            _list.SelectedIndex = 0;
        }

        /// <summary>The selected billing type's number; 0 for &lt;ALL&gt;. Setting it selects that type (&lt;ALL&gt; where there is none).</summary>
        public short BillingTypeSelected
        {
            get { return _list.SelectedIndex > 0 ? (short)_types[_list.SelectedIndex - 1].DefId : (short)0; }
            set { _list.SelectedIndex = _types.FindIndex(t => t.DefId == value) + 1; }
        }

        /// <summary>The selected entry as the list shows it.</summary>
        public string SelectedBillingTypeString
        {
            get { return _list.SelectedIndex >= 0 ? (string)_list.Items[_list.SelectedIndex] : AllString; }
        }

        /// <summary>The description of the billing type; empty where the practice has none of that number.</summary>
        public string GetBillingTypeDefinition(short billingType)
        {
            DefBillingTypeRecord type = _types.Find(t => t.DefId == billingType);
            return type != null ? type.Description : string.Empty;
        }
    }
}
