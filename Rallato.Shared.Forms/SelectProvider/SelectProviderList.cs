using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Progress;
using Rallato.POAssist;

namespace Rallato.Controls
{
    /// <summary>
    /// The providers of the users cache in a checked list, for a report's provider choice: with
    /// MultiSelectAllChecked every provider starts checked. UsersFilter picks the kinds of users
    /// (all active providers and staff when null).
    /// </summary>
    public class SelectProviderList : UserControl
    {
        private readonly GroupBox _group = new GroupBox { Dock = DockStyle.Fill };
        private readonly CheckedListBox _list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };

        public SelectProviderList()
        {
            _group.Controls.Add(_list);
            Controls.Add(_group);
        }

        public bool AllowInactive { get; set; }
        public object MetaData { get; set; }
        public EProvListMultiSelect MultiSelectType { get; set; }
        public bool ShowOnlyProvidersWithPhone { get; set; }
        public UsersFilter UsersFilter { get; set; }

        public string GroupBoxTitle
        {
            get { return _group.Text; }
            set { _group.Text = value; }
        }

        /// <summary>Fills the list from the users cache.</summary>
        public void Populate()
        {
            EUserFilter filter = UsersFilter != null ? UsersFilter.UserFilter : EUserFilter.Primary | EUserFilter.Secondary;
            if (AllowInactive)
                filter |= EUserFilter.Inactive;
            else
                filter &= ~EUserFilter.Inactive;
            _list.Items.Clear();
            foreach (Provider p in RallatoSysCache.Users.LoadByFilter(filter))
            {
                if (ShowOnlyProvidersWithPhone && string.IsNullOrEmpty(p.Phone))
                    continue;
                _list.Items.Add(new Item(p), MultiSelectType == EProvListMultiSelect.MultiSelectAllChecked);
            }
        }

        public bool AllSelected
        {
            get { return _list.CheckedItems.Count == _list.Items.Count; }
        }

        public Provider SelectedProvider
        {
            get { return SelectedProviders.FirstOrDefault(); }
            set { SelectedProviders = value == null ? new Provider[0] : new[] { value }; }
        }

        public Provider[] SelectedProviders
        {
            get { return _list.CheckedItems.Cast<Item>().Select(i => i.Provider).ToArray(); }
            set
            {
                var ids = new HashSet<string>((value ?? new Provider[0]).Select(p => p.ProviderId), StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < _list.Items.Count; i++)
                    _list.SetItemChecked(i, ids.Contains(((Item)_list.Items[i]).Provider.ProviderId));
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
