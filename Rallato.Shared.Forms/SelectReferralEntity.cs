using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.POAssist;
using Rallato.PORep.Referral;

namespace Rallato.Shared.Forms
{
    /// <summary>
    /// The referral finder: the practice's referrals whose last name starts with the search text; OK makes the
    /// entity handed in the one picked, of its own direction (referred to, or referred by).
    /// </summary>
    public class SelectReferralEntity : PickListForm
    {
        private SelectReferralEntity(string search)
            : base("Select Referral", new Size(400, 340), true)
        {
            _search.Text = search ?? string.Empty;
            _search.TextChanged += delegate { Find(); };
            Find();
        }

        private void Find()
        {
            _list.Items.Clear();
            using (var connection = Rallato.Persist.Core.Manager.GetNewConnection())
            {
                foreach (ReferralRecord record in connection.GetEntitiesAdHoc<ReferralRecord>("LastName LIKE ?", new[] { "@Name" },
                    new object[] { _search.Text.Trim() + "%" }).OrderBy(r => r.LastName).ThenBy(r => r.FirstName))
                {
                    _list.Items.Add(new Item(record));
                }
            }
            if (_list.Items.Count > 0)
                _list.SelectedIndex = 0;
        }

        public static void Launch(ref ReferralEntity entity, string search)
        {
            using (var form = new SelectReferralEntity(search))
            {
                if (form.ShowDialog() == DialogResult.OK && form._list.SelectedItem is Item item)
                {
                    int id = item.Record.ReferralId;
                    entity = entity is ReferredToEntity ? (ReferralEntity)new ReferredToEntity(id) : new ReferredByOtherEntity(id);
                }
            }
        }

        private sealed class Item
        {
            public Item(ReferralRecord record) { Record = record; }

            public ReferralRecord Record { get; }

            public override string ToString() => (Record.LastName + ", " + Record.FirstName).Trim(' ', ',');
        }
    }
}
