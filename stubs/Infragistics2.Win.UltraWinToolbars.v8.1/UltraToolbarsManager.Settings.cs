// Stand-in for the designer settings of a toolbars manager: the default toolbar settings, the dock
// areas' look, and Visible, which shows or hides all its toolbars.
using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class UltraToolbarsManager
	{
		private bool visible = true;

		public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();

		public int DesignerFlags { get; set; }

		public Infragistics.Win.Appearance DockAreaAppearance { get; set; }

		public Type DockWithinContainerBaseType { get; set; }

		public Color ImageTransparentColor { get; set; } = Color.Empty;

		public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; } = RuntimeCustomizationOptions.AllowCustomizeDialog;

		public bool ShowQuickCustomizeButton { get; set; } = true;

		public bool Visible
		{
			get { return visible; }
			set
			{
				visible = value;
				foreach (UltraToolbar toolbar in Toolbars)
					toolbar.Visible = value;
			}
		}
	}
}
