using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;

namespace HealthHistory.Forms
{
    /// <summary>
    /// Before an emergency contact that the family's patients use is deleted: picks the contact that
    /// takes its place (outContact; "&lt;None&gt;" for none) and moves the family's links to it, or
    /// removes them.
    /// </summary>
    public class ReplaceEmergencyContact : Form
    {
        private readonly ListBox _contacts = new ListBox();
        private readonly Button _ok = new Button();
        private readonly Button _cancel = new Button();
        private readonly int _guarId;
        private readonly eDexContact _deleted;

        public ReplaceEmergencyContact(int patId, int guarId, eDexContact deleted)
        {
            _guarId = guarId;
            _deleted = deleted;
            DialogLayout.Setup(this, "Replace Emergency Contact", new Size(360, 260), _ok, _cancel);
            DialogLayout.AddLabel(this, "Patients of this family have " + deleted.ContactName + " as their emergency contact. Choose the contact that replaces it:", 12, 8, 336);
            _contacts.SetBounds(12, 48, 336, 160);
            _contacts.DisplayMember = "ContactName";
            _contacts.Items.Add(new eDexContact { ContactName = "<None>" });
            foreach (eDexContact c in eDexContact.LoadAllByCategoryID(ContactCategory.GeCategoryIDFromReserveType(ECategoryReservedType.EmergencyContacts)))
                if (c.ContactID != deleted.ContactID)
                    _contacts.Items.Add(c);
            _contacts.SelectedIndex = 0;
            Controls.Add(_contacts);
            _ok.Click += OkClicked;
        }

        public eDexContact outContact { get; private set; }

        private void OkClicked(object sender, EventArgs e)
        {
            outContact = (eDexContact)_contacts.SelectedItem;
            bool none = outContact.ContactID == 0;
            foreach (EntityLinkRecord link in EntityLinkRecord.GetContactsByEntityIdAndType(null, _deleted.ContactID, (int)EntityLinkType.EmergencyContact).Where(l => l.GuarId == _guarId))
            {
                if (none)
                {
                    link.Delete();
                }
                else
                {
                    link.Record = outContact;
                    link.Update();
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
