// Stand-in for Infragistics' quick customise tool: the dropdown at the end of a toolbar whose
// "Add or Remove Buttons" menu lists the toolbar's tools (a click shows or hides one) and
// "Reset Toolbar" (back to the order and look the tools had before the user's customisation).
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public class QuickCustomizeTool : ToolBase
	{
		private readonly UltraToolbarBase toolbar;
		private AddRemoveButtonsMenuItem addRemoveItem;

		internal QuickCustomizeTool(UltraToolbarBase toolbar) : base("QuickCustomize")
		{
			this.toolbar = toolbar;
		}

		public override UltraToolbarsManager ToolbarsManager
		{
			get { return toolbar.ToolbarsManager; }
		}

		public bool IsAddRemoveButtonsMenuOpen
		{
			get { return addRemoveItem != null && addRemoveItem.DropDown.Visible; }
		}

		/// <summary>This stand-in has no toolbar picker menu, so it is never open.</summary>
		public bool IsToolbarPickerMenuOpen
		{
			get { return false; }
		}

		/// <summary>The side the dropdown opens on, away from the container's edge the toolbar is docked on.</summary>
		public DropDownLocation DropDownLocation
		{
			get
			{
				switch ((toolbar as UltraToolbar)?.DockedPosition)
				{
					case DockedPosition.Bottom: return DropDownLocation.Above;
					case DockedPosition.Left: return DropDownLocation.Right;
					case DockedPosition.Right: return DropDownLocation.Left;
					default: return DropDownLocation.Below;
				}
			}
		}

		internal override ToolStripItem CreateItem(bool inMenu)
		{
			ToolStripDropDownButton button = new ToolStripDropDownButton
			{
				Name = Key,
				Text = "»",
				DisplayStyle = ToolStripItemDisplayStyle.Text,
				ToolTipText = "Toolbar Options"
			};
			switch (DropDownLocation)
			{
				case DropDownLocation.Above: button.DropDownDirection = ToolStripDropDownDirection.AboveRight; break;
				case DropDownLocation.Left: button.DropDownDirection = ToolStripDropDownDirection.Left; break;
				case DropDownLocation.Right: button.DropDownDirection = ToolStripDropDownDirection.Right; break;
				default: button.DropDownDirection = ToolStripDropDownDirection.BelowRight; break;
			}
			addRemoveItem = new AddRemoveButtonsMenuItem(toolbar);
			button.DropDownItems.Add(addRemoveItem);
			return button;
		}
	}
}
