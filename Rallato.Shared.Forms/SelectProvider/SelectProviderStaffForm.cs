using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Progress;
using Rallato.POAssist;

namespace Rallato.Shared.Forms.SelectProvider
{
    /// <summary>
    /// Picks one user (provider or staff) of the practice from the users that a filter names.
    /// </summary>
    public partial class SelectProviderStaffForm : PickListForm
    {

        private SelectProviderStaffForm(EUserFilter filter, bool includeInactive, string selectedId)
            : base("Select Provider/Staff", new Size(320, 360), false)
        {

            if (includeInactive)
                filter |= EUserFilter.Inactive;
            foreach (Provider p in RallatoSysCache.Users.LoadByFilter(filter))
                _list.Items.Add(new Item(p));
            _list.SelectedItem = _list.Items.Cast<Item>().FirstOrDefault(i => string.Equals(i.Provider.ProviderId, selectedId, StringComparison.OrdinalIgnoreCase));
            if (_list.SelectedIndex < 0 && _list.Items.Count > 0)
                _list.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows the users that the filter names (and inactive ones if asked) with the given one
        /// selected; gives the id of the one picked, or null when cancelled or none was picked.
        /// </summary>
        public static string Launch(EUserFilter filter, bool includeInactive, string selectedId = null, bool unused = false)
        {
            using (var form = new SelectProviderStaffForm(filter, includeInactive, selectedId))
            {
                if (form.ShowDialog() != DialogResult.OK || form._list.SelectedItem == null)
                    return null;
                return ((Item)form._list.SelectedItem).Provider.ProviderId;
            }
        }

        private sealed class Item
        {
            public readonly Provider Provider;

            public Item(Provider provider)
            {
                Provider = provider;
            }

            public override string ToString()
            {
                return Provider.ProviderId + "  " + Provider.Name_LFM;
            }
        }
    }
}
