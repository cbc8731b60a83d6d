// Stand-in for Infragistics' StateButtonTool: a button that stays pressed. Every instance shares
// the state of the manager's tool of the same key; a click toggles it, then raises ToolClick.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class StateButtonTool : ButtonTool
	{
		private bool isChecked;

		public StateButtonTool(string key, string optionSetKey) : base(key)
		{
			OptionSetKey = optionSetKey;
		}

		public string OptionSetKey { get; set; }

		private StateButtonTool Root
		{
			get { return ToolbarsManager?.Tools.GetItem(Key) as StateButtonTool ?? this; }
		}

		public bool Checked
		{
			get { return Root.isChecked; }
			set
			{
				StateButtonTool root = Root;
				if (root.isChecked == value)
					return;
				root.isChecked = value;
				// The buttons of one option set are exclusive: checking one unchecks the others.
				if (value && !string.IsNullOrEmpty(root.OptionSetKey) && ToolbarsManager != null)
					foreach (ToolBase tool in ToolbarsManager.Tools)
						if (tool is StateButtonTool other && other != root && other.OptionSetKey == root.OptionSetKey && other.isChecked)
						{
							other.isChecked = false;
							other.Changed();
						}
				Changed();
			}
		}

		internal override ToolStripItem CreateItem(bool inMenu)
		{
			ToolStripItem item = inMenu ? (ToolStripItem)new ToolStripMenuItem { Checked = Checked } : new ToolStripButton { Checked = Checked };
			ApplyLook(item, inMenu);
			item.Click += (s, e) =>
			{
				Checked = !Checked;
				ToolbarsManager?.OnToolClick(this);
			};
			return item;
		}
	}
}
