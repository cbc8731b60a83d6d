// Stand-in for Infragistics' ComboBoxTool: a drop-down list on a toolbar (a ToolStripComboBox) of
// its ValueList's items. Every instance shows the same list and choice, kept by the manager's tool
// of the same key; ToolValueChanged is raised whenever the choice changes.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class ComboBoxTool : ToolBase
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
			set { Root.valueList = value ?? new ValueList(); Changed(); }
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

		public string Text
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
			var item = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
			ApplyLook(item, inMenu);
			if (SharedProps.Width > 0)
				item.Width = SharedProps.Width;
			foreach (ValueListItem entry in root.valueList.ValueListItems)
				item.Items.Add(entry);
			item.SelectedIndex = root.selectedIndex;
			item.SelectedIndexChanged += delegate
			{
				if (item.SelectedIndex != root.selectedIndex)
					root.SelectedIndex = item.SelectedIndex;
			};
			return item;
		}
	}
}
