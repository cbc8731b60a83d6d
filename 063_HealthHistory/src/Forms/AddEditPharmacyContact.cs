using System;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.eDexEntities;
using Rallato.Persist.Common;
using Rallato.POAssist.eDexEntities;

namespace HealthHistory.Forms
{
    /// <summary>Adds a pharmacy to the eDex pharmacies, or edits the one passed in (SelectedEntity after OK).</summary>
    public class AddEditPharmacyContact : Form
    {
        private readonly TextBox _name = new TextBox();
        private readonly TextBox _phone = new TextBox();
        private readonly TextBox _fax = new TextBox();
        private readonly TextBox _location = new TextBox();
        private readonly Button _ok = new Button();
        private readonly Button _cancel = new Button();
        private readonly eDexContact _orig;

        public AddEditPharmacyContact(eDexContact rec)
        {
            _orig = rec;
            DialogLayout.Setup(this, rec == null ? "Add Pharmacy" : "Edit Pharmacy", new Size(360, 190), _ok, _cancel);
            int y = 12;
            foreach (var field in new[] { Tuple.Create("Pharmacy:", _name), Tuple.Create("Phone:", _phone), Tuple.Create("Fax:", _fax), Tuple.Create("Location:", _location) })
            {
                var label = new Label { Text = field.Item1 };
                label.SetBounds(12, y + 3, 70, 20);
                field.Item2.SetBounds(90, y, 255, 20);
                Controls.Add(label);
                Controls.Add(field.Item2);
                y += 28;
            }
            if (rec != null)
            {
                _name.Text = rec.Name;
                _phone.Text = rec.WorkNum?.Number ?? string.Empty;
                _fax.Text = rec.FaxNum?.Number ?? string.Empty;
                _location.Text = rec.LocationNote;
            }
            _name.TextChanged += (s, e) => _ok.Enabled = _name.Text.Trim().Length > 0;
            _ok.Enabled = _name.Text.Trim().Length > 0;
            _ok.Click += OkClicked;
        }

        public eDexContact SelectedEntity { get; private set; }

        private void OkClicked(object sender, EventArgs e)
        {
            eDexContact rec = _orig ?? new eDexContact { ContactCategoryID = ContactCategory.GeCategoryIDFromReserveType(ECategoryReservedType.Pharmacies) };
            rec.CompanyName = _name.Text.Trim();
            rec.ContactName = _name.Text.Trim();
            rec.WorkNum = new PhoneData(PhoneType.Work, _phone.Text.Trim());
            rec.FaxNum = new PhoneData(PhoneType.WorkFax, _fax.Text.Trim());
            rec.LocationNote = _location.Text.Trim();
            rec.Save((IConnection)null);
            SelectedEntity = rec;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
