// Stand-in for Infragistics' ComboBoxTool: a drop-down list on a toolbar (a ToolStripComboBox) of
// its ValueList's items. Every instance shows the same list and choice, kept by the manager's tool
// of the same key; ToolValueChanged is raised whenever the choice changes.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class ComboBoxTool : TextBoxTool
	{
		private ValueList valueList = new ValueList();
		private int selectedIndex = -1;
		private string text = string.Empty;

		public ComboBoxTool(string key) : base(key)
		{
		}

		public event ToolEventHandler ToolValueChanged;

		/// <summary>The manager's tool of this key, which holds the list and the choice.</summary>
		private ComboBoxTool Root
		{
			get { return ToolbarsManager?.Tools.GetItem(Key) as ComboBoxTool ?? this; }
		}

		public ValueList ValueList
		{
			get { return Root.valueList; }
			set
			{
				ComboBoxTool root = Root;
				root.valueList = value ?? new ValueList();
				// A choice of the old list is no choice in the new one.
				if (root.selectedIndex >= root.valueList.ValueListItems.Count)
					root.selectedIndex = -1;
				Changed();
			}
		}

		public int SelectedIndex
		{
			get { return Root.selectedIndex; }
			set
			{
				ComboBoxTool root = Root;
				if (value < -1 || value >= root.valueList.ValueListItems.Count)
					throw new ArgumentOutOfRangeException("value");
				root.Select(value, value < 0 ? string.Empty : root.valueList.ValueListItems[value].ToString());
			}
		}

		public override string Text
		{
			get { return Root.text; }
			set
			{
				ComboBoxTool root = Root;
				root.Select(root.valueList.ValueListItems.FindIndex(i => i.ToString() == value), value ?? string.Empty);
			}
		}

		private void Select(int index, string newText)
		{
			if (index == selectedIndex && newText == text)
				return;
			selectedIndex = index;
			text = newText;
			Changed();
			ToolValueChanged?.Invoke(this, new ToolEventArgs(this));
		}

		internal override ToolStripItem CreateItem(bool inMenu)
		{
			ComboBoxTool root = Root;
			var item = new ToolStripComboBox { DropDownStyle = root.DropDownStyle == Infragistics.Win.DropDownStyle.DropDown ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList };
			ApplyLook(item, inMenu);
			WatchEditing(root, item);
			if (SharedProps.Width > 0)
				item.Width = SharedProps.Width;
			foreach (ValueListItem entry in root.valueList.ValueListItems)
				item.Items.Add(entry);
			item.SelectedIndex = root.selectedIndex;
			// A combo that takes typed text shows the text, not the caption.
			if (root.DropDownStyle == Infragistics.Win.DropDownStyle.DropDown)
				item.Text = root.text;
			item.SelectedIndexChanged += delegate
			{
				if (item.SelectedIndex != root.selectedIndex)
					root.SelectedIndex = item.SelectedIndex;
			};
			return item;
		}
	}
}
