// Stand-in for Infragistics' UltraListView: a WinForms ListView with check boxes, whose items
// carry a key and a check state and which reports each check change.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListView
{
	public enum UltraListViewStyle { List, Details }

	public enum CheckBoxStyle { None, CheckBox }

	public class UltraListViewItem : ListViewItem
	{
		public UltraListViewItem(string key) : base(key) { Name = key; }

		public string Key { get { return Name; } set { Name = value; } }

		public CheckState CheckState
		{
			get { return Checked ? CheckState.Checked : CheckState.Unchecked; }
			set { Checked = value == CheckState.Checked; }
		}
	}

	public class ItemCheckStateChangedEventArgs : System.EventArgs
	{
		public ItemCheckStateChangedEventArgs(UltraListViewItem item) { Item = item; }
		public UltraListViewItem Item { get; private set; }
	}

	public delegate void ItemCheckStateChangedEventHandler(object sender, ItemCheckStateChangedEventArgs e);

	public class UltraListViewItemSettings
	{
		public DefaultableBoolean AllowEdit { get; set; }
	}

	public class UltraListViewDetailsSettings
	{
		public bool AllowColumnMoving { get; set; }
		public bool AllowColumnSizing { get; set; }
		public bool AllowColumnSorting { get; set; }
		public CheckBoxStyle CheckBoxStyle { get; set; }
		public Size ImageSize { get; set; }
	}

	public class UltraListViewListSettings
	{
		public CheckBoxStyle CheckBoxStyle { get; set; }
		public int ColumnWidth { get; set; }
		public Size ImageSize { get; set; }
		public bool MultiColumn { get; set; }
	}

	public class UltraListView : ListView, System.ComponentModel.ISupportInitialize
	{
		private UltraListViewStyle view;

		public UltraListView()
		{
			CheckBoxes = true;
			base.View = System.Windows.Forms.View.List;
			ItemSettings = new UltraListViewItemSettings();
			ViewSettingsDetails = new UltraListViewDetailsSettings();
			ViewSettingsList = new UltraListViewListSettings();
		}

		public event ItemCheckStateChangedEventHandler ItemCheckStateChanged;

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public UltraListViewItemSettings ItemSettings { get; private set; }
		public UltraListViewDetailsSettings ViewSettingsDetails { get; private set; }
		public UltraListViewListSettings ViewSettingsList { get; private set; }
		public DefaultableBoolean GroupHeadersVisible { get; set; }

		/// <summary>Both styles show the items as one checked list (no columns are defined).</summary>
		public new UltraListViewStyle View
		{
			get { return view; }
			set { view = value; }
		}

		protected override void OnItemChecked(ItemCheckedEventArgs e)
		{
			base.OnItemChecked(e);
			UltraListViewItem item = e.Item as UltraListViewItem;
			if (item != null && ItemCheckStateChanged != null)
				ItemCheckStateChanged(this, new ItemCheckStateChangedEventArgs(item));
		}
	}
}
