using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.PORep;
using Rallato.POAssist.Insurance;
using Rallato.Shared.Legacy;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// The insurance carrier finder: lists the practice's dental or medical carriers whose company name
    /// starts with the search text; the one picked fills the carrier handed in.
    /// </summary>
    public class SelectInsuranceCarrier : PickListForm
    {
        private readonly bool _dental;

        private SelectInsuranceCarrier(bool dental, string search)
            : base(dental ? "Select Dental Insurance Carrier" : "Select Medical Insurance Carrier", new Size(420, 360), true)
        {
            _dental = dental;
            _search.Text = search ?? string.Empty;
            _search.TextChanged += delegate { Find(); };
            Find();
        }

        /// <summary>The carriers of the kind whose company name starts with the text, by name and group.</summary>
        public static InsCarrierRecord[] Search(bool dental, string text)
        {
            using (var connection = Rallato.Persist.Core.Manager.GetNewConnection())
            {
                return connection.GetEntitiesAdHoc<InsCarrierRecord>("insFlag = ? AND insCoName LIKE ?", new[] { "@InsFlag", "@Name" },
                        new object[] { (short)(dental ? 0 : 1), (text ?? string.Empty).Trim() + "%" })
                    .OrderBy(c => c.CompanyName).ThenBy(c => c.GroupName).ToArray();
            }
        }

        private void Find()
        {
            _list.Items.Clear();
            foreach (var record in Search(_dental, _search.Text))
                _list.Items.Add(new Item(record));
            if (_list.Items.Count > 0)
                _list.SelectedIndex = 0;
        }

        public static void Launch(ref InsuranceCarrier carrier)
        {
            Launch(ref carrier, carrier.IsDental ? EInsuranceFindFlavor.DentalCarrier : EInsuranceFindFlavor.MedicalCarrier, string.Empty);
        }

        /// <summary>Shows the finder; on OK the carrier holds the one picked (IsValid), else it stays as it was.</summary>
        public static void Launch(ref InsuranceCarrier carrier, EInsuranceFindFlavor flavor, string search)
        {
            var dental = flavor.ToString().StartsWith("Dental", StringComparison.Ordinal);
            using (var form = new SelectInsuranceCarrier(dental, search))
            {
                if (form.ShowDialog() == DialogResult.OK && form._list.SelectedItem is Item item)
                    carrier.Fill(item.Record);
            }
        }

        private sealed class Item
        {
            public Item(InsCarrierRecord record) { Record = record; }

            public InsCarrierRecord Record { get; }

            public override string ToString() => $"{Record.CompanyName}, {Record.GroupName}".Trim(' ', ',');
        }
    }
}
