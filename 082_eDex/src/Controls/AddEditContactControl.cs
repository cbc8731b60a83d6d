using System;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.eDexEntities;
using Rallato.POAssist.eDexEntities;
using eDex.Common;
using eDex.DataRecords;

namespace eDex.Controls
{
    public delegate void SaveButtonClickedEvent(object sender, EventArgs e);

    /// <summary>
    /// Enters or edits a contact of eDex's own (admin.edex_contacts): its category, name, company,
    /// phones, address, e-mail and web address. Save writes it and puts it into the filter's list.
    /// </summary>
    public class AddEditContactControl : UserControl
    {
        public event SaveButtonClickedEvent SaveClicked;

        private readonly ComboBox _category = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox _name = new TextBox(), _company = new TextBox(), _work = new TextBox(), _mobile = new TextBox(),
            _fax = new TextBox(), _street1 = new TextBox(), _street2 = new TextBox(), _city = new TextBox(), _state = new TextBox(),
            _zip = new TextBox(), _email = new TextBox(), _url = new TextBox();
        private readonly Button _save = new Button { Text = "&Save" };
        private eDexContact _contact;
        private Filter _filter;

        public AddEditContactControl()
        {
            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill };
            void Row(string label, Control c)
            {
                c.Width = 250;
                table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
                table.Controls.Add(c);
                if (c is TextBox t) t.TextChanged += (s, e) => Edited = true;
            }
            Row("Category", _category);
            Row("Name", _name);
            Row("Company", _company);
            Row("Work phone", _work);
            Row("Mobile phone", _mobile);
            Row("Fax", _fax);
            Row("Street", _street1);
            Row("Street 2", _street2);
            Row("City", _city);
            Row("State", _state);
            Row("Zip", _zip);
            Row("E-mail", _email);
            Row("Web address", _url);
            table.Controls.Add(new Label());
            table.Controls.Add(_save);
            _category.SelectedIndexChanged += (s, e) => Edited = true;
            _save.Click += Save_Click;
            Controls.Add(table);
        }

        /// <summary>True while there are changes that are not saved.</summary>
        public bool Edited { get; set; }

        /// <summary>Fills the fields from the contact (-1: a new one); false when the contact can't be read.</summary>
        public bool Setup(long contactID, Filter filter)
        {
            _filter = filter;
            _category.Items.Clear();
            foreach (ContactCategory c in filter.GetStandardCategories())
            {
                _category.Items.Add(c);
            }

            _contact = contactID == -1 ? new eDexContact() : new eDexContact((int)contactID);
            if (contactID != -1 && _contact.ContactID == 0)
                return false;

            _category.SelectedItem = _category.Items.Cast<ContactCategory>().FirstOrDefault(c => c.ContactCategoryId == _contact.ContactCategoryID);
            if (_category.SelectedIndex < 0 && _category.Items.Count > 0)
                _category.SelectedIndex = 0;
            _name.Text = _contact.ContactName;
            _company.Text = _contact.CompanyName;
            _work.Text = _contact.WorkNum?.Number ?? string.Empty;
            _mobile.Text = _contact.CellNum?.Number ?? string.Empty;
            _fax.Text = _contact.FaxNum?.Number ?? string.Empty;
            string[] lines = (_contact.Addresses ?? string.Empty).Split('\n');
            TextBox[] boxes = { _street1, _street2, _city, _state, _zip };
            for (int i = 0; i < boxes.Length; i++)
                boxes[i].Text = i < lines.Length ? lines[i].Trim() : string.Empty;
            _email.Text = _contact.Email;
            _url.Text = _contact.Url;
            Edited = false;
            return true;
        }

        private void Save_Click(object sender, EventArgs e)
        {
            if (!(_category.SelectedItem is ContactCategory category))
            {
                MessageBox.Show("Please choose a category for the contact.", "eDex");
                return;
            }
            if (string.IsNullOrWhiteSpace(_name.Text) && string.IsNullOrWhiteSpace(_company.Text))
            {
                MessageBox.Show("Please enter a name or a company for the contact.", "eDex");
                return;
            }

            bool isNew = _contact.ContactID == 0;
            _contact.ContactCategoryID = category.ContactCategoryId;
            _contact.ContactName = _name.Text.Trim();
            _contact.CompanyName = _company.Text.Trim();
            _contact.WorkNum = new PhoneData(PhoneType.Work, _work.Text.Trim());
            _contact.CellNum = new PhoneData(PhoneType.Mobile, _mobile.Text.Trim());
            _contact.FaxNum = new PhoneData(PhoneType.WorkFax, _fax.Text.Trim());
            _contact.Addresses = string.Join("\n", _street1.Text.Trim(), _street2.Text.Trim(), _city.Text.Trim(), _state.Text.Trim(), _zip.Text.Trim());
            _contact.Email = _email.Text.Trim();
            _contact.Url = _url.Text.Trim();

            if (!_contact.Save(null))
            {
                MessageBox.Show("The contact could not be saved.", "eDex", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Edited = false;

            PelneroEDexContact listed = new PelneroEDexContact();
            if (listed.Load(_contact.ContactID))
            {
                listed.CType = category;
                _filter.FireEvent(listed, isNew ? EChangeReason.Add : EChangeReason.Modify);
            }
            SaveClicked?.Invoke(this, e);
        }
    }
}
