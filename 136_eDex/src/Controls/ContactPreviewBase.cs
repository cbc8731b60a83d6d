using System.Drawing;
using System.Windows.Forms;
using Rallato.Common.eDexEntities;

namespace eDex.Controls
{
    /// <summary>The name, phones and address of a directory entry, as the staff and referral previews show them.</summary>
    public class ContactPreviewBase : UserControl
    {
        protected readonly Label NameLabel = new Label { Font = new Font(SystemFonts.DefaultFont.FontFamily, 12f, FontStyle.Bold), AutoSize = true, Location = new Point(8, 8) };
        protected readonly ListBox PhonesLB = new ListBox { Location = new Point(8, 40), Size = new Size(220, 80) };
        protected readonly ListBox AddressLB = new ListBox { Location = new Point(240, 40), Size = new Size(230, 80) };

        public ContactPreviewBase()
        {
            Controls.AddRange(new Control[] { NameLabel, PhonesLB, AddressLB });
        }

        protected void ShowContact(IRoloListDisplayable item)
        {
            NameLabel.Text = item.Name;
            foreach (IPhoneDisplayable phone in item.PhoneNumbers)
                PhonesLB.Items.Add(phone.PhoneType + ": " + phone.Number);
            if (item.Address.Street1 != "") AddressLB.Items.Add(item.Address.Street1);
            if (item.Address.Street2 != "") AddressLB.Items.Add(item.Address.Street2);
            if (item.Address.City != "") AddressLB.Items.Add(item.Address.CityStateZip());
        }

        protected void ClearContact()
        {
            NameLabel.Text = string.Empty;
            PhonesLB.Items.Clear();
            AddressLB.Items.Clear();
        }
    }
}
