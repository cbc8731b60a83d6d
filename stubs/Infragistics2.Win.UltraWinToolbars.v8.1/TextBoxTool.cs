// Stand-in for Infragistics' TextBoxTool: a text box on a toolbar (a ToolStripTextBox); every
// instance shows the same text, kept by the manager's tool of the same key.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public class TextBoxTool : ToolBase
	{
		private string text = string.Empty;

		public TextBoxTool(string key) : base(key)
		{
		}

		private TextBoxTool Root
		{
			get { return ToolbarsManager?.Tools.GetItem(Key) as TextBoxTool ?? this; }
		}

		public virtual string Text
		{
			get { return Root.text; }
			set { Root.text = value ?? string.Empty; Changed(); }
		}

		internal override ToolStripItem CreateItem(bool inMenu)
		{
			TextBoxTool root = Root;
			var item = new ToolStripTextBox();
			ApplyLook(item, inMenu);
			item.Text = root.text;
			if (SharedProps.Width > 0)
				item.Width = SharedProps.Width;
			item.TextChanged += delegate { root.text = item.Text; };
			return item;
		}
	}
}
