using System.Drawing;
using System.Windows.Forms;

namespace HealthHistory.Forms
{
    /// <summary>
    /// Asks, when a contact that other patients also have is edited, whether the change goes to the
    /// contact itself (ChangeContactForAll) or to a new copy for this family.
    /// </summary>
    public class ContactChange : Form
    {
        private readonly RadioButton _forAll = new RadioButton();
        private readonly RadioButton _newCopy = new RadioButton();
        private readonly Button _ok = new Button();
        private readonly Button _cancel = new Button();

        public ContactChange()
        {
            DialogLayout.Setup(this, "Edit Contact", new Size(380, 150), _ok, _cancel);
            DialogLayout.AddLabel(this, "Other patients have this contact.", 12, 12, 356);
            _forAll.Text = "Change the contact for all patients";
            _forAll.SetBounds(12, 44, 356, 20);
            _newCopy.Text = "Make a new contact for this family only";
            _newCopy.SetBounds(12, 68, 356, 20);
            _newCopy.Checked = true;
            Controls.Add(_forAll);
            Controls.Add(_newCopy);
            _ok.Click += (s, e) => { DialogResult = DialogResult.OK; Close(); };
        }

        public bool ChangeContactForAll => _forAll.Checked;
    }
}
