using System;
using System.Drawing;
using System.Windows.Forms;

namespace HealthHistory.Forms
{
    /// <summary>
    /// Asks, when an item's default critical or pop-up flag changes, whether the patients who already
    /// have the item get the new flag too (UpdateForAllExisting). Cancel leaves the change unsaved.
    /// </summary>
    public class UpdateHealthHistoryItemForm : Form
    {
        private readonly CheckBox _allExisting = new CheckBox();
        private readonly Button _ok = new Button();
        private readonly Button _cancel = new Button();

        public UpdateHealthHistoryItemForm(bool criticalChanged, bool popupChanged, string typeName)
        {
            string flags = criticalChanged && popupChanged ? "critical and pop-up flags" : criticalChanged ? "critical flag" : "pop-up flag";
            DialogLayout.Setup(this, "Update " + typeName, new Size(380, 130), _ok, _cancel);
            DialogLayout.AddLabel(this, "The default " + flags + " of this " + typeName.ToLower() + " changed.", 12, 12, 356);
            _allExisting.Text = "Also change it for all patients who have this item";
            _allExisting.SetBounds(12, 52, 356, 20);
            Controls.Add(_allExisting);
            _ok.Click += (s, e) => { DialogResult = DialogResult.OK; Close(); };
        }

        public bool UpdateForAllExisting
        {
            get { return _allExisting.Checked; }
            set { _allExisting.Checked = value; }
        }
    }
}
