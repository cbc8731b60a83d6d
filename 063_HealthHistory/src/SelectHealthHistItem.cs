using System;
using System.Drawing;
using System.Windows.Forms;
using HealthHistory.Forms;
using Rallato.PORep.HealthHistory;

namespace HealthHistory
{
    /// <summary>Picks one of the practice's active health history items of a type (SelectedObject).</summary>
    public class SelectHealthHistItem : Form
    {
        private readonly ListBox _items = new ListBox();
        private readonly Button _ok = new Button();
        private readonly Button _cancel = new Button();

        public SelectHealthHistItem(HHTYPE type)
        {
            DialogLayout.Setup(this, "Select " + type, new Size(320, 300), _ok, _cancel);
            _items.SetBounds(12, 12, 296, 240);
            _items.DisplayMember = "Description";
            foreach (HealthHistItemRecord item in HealthHistItemRecord.LoadByType_Status(type, true))
                _items.Items.Add(item);
            _items.DoubleClick += (s, e) => _ok.PerformClick();
            Controls.Add(_items);
            _ok.Click += (s, e) =>
            {
                if (_items.SelectedItem == null) return;
                DialogResult = DialogResult.OK;
                Close();
            };
        }

        public object SelectedObject => _items.SelectedItem;
    }
}
