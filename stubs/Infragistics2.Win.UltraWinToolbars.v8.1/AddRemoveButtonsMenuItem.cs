// Stand-in for Infragistics' "Add or Remove Buttons" entry of a toolbar's quick customise
// dropdown. Its submenu lists every tool of the toolbar, checked when shown; a click shows or
// hides the tool (a customisation of that tool). "Reset Toolbar" puts back the tools' order from
// before the customisation (the order RallatoCustomizationHelper.EndCustomizingToolbar handed
// on) and drops their customised looks. Its element is 021's AddRemoveButtonsUIElement.
using System.Collections;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public class AddRemoveButtonsMenuItem : PopupMenuItem
	{
		public AddRemoveButtonsMenuItem(UltraToolbarBase toolbar) : base("&Add or Remove Buttons")
		{
			Toolbar = toolbar;
			// A placeholder entry, so the item shows a submenu arrow before it is filled.
			DropDownItems.Add(new ToolStripMenuItem());
			DropDownOpening += (s, e) => FillMenu();
		}

		public UltraToolbarBase Toolbar { get; }

		public override UltraToolbarsManager ToolbarsManager
		{
			get { return Toolbar.ToolbarsManager; }
		}

		protected override UIElement CreateUIElement()
		{
			return new AddRemoveButtonsUIElement(null, this);
		}

		private void FillMenu()
		{
			DropDownItems.Clear();
			UltraToolbar toolbar = Toolbar as UltraToolbar;
			if (toolbar == null)
				return;
			foreach (ToolBase tool in toolbar.Tools)
			{
				ToolBase current = tool;
				ToolStripMenuItem item = new ToolStripMenuItem(tool.CaptionResolved) { Name = tool.Key, Checked = tool.VisibleResolved };
				item.Click += (s, e) => ShowTool(current, !current.VisibleResolved);
				DropDownItems.Add(item);
			}
			DropDownItems.Add(new ToolStripSeparator());
			ToolStripMenuItem reset = new ToolStripMenuItem("&Reset Toolbar") { Name = "ResetToolbar", Enabled = toolbar.Tools.UnCustomizedCollection != null };
			reset.Click += (s, e) => ResetToolbar(toolbar);
			DropDownItems.Add(reset);
		}

		internal static void ShowTool(ToolBase tool, bool show)
		{
			tool.CustomizedVisible = show ? DefaultableBoolean.True : DefaultableBoolean.False;
		}

		internal static void ResetToolbar(UltraToolbar toolbar)
		{
			ArrayList original = toolbar.Tools.UnCustomizedCollection;
			if (original == null)
				return;
			toolbar.Tools.Restore(original);
		}
	}
}
