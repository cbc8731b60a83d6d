// Stand-in for Infragistics' run-time customisation options of a toolbars manager.
namespace Infragistics.Win.UltraWinToolbars
{
	[System.Flags]
	public enum RuntimeCustomizationOptions
	{
		None = 0,
		AllowCustomizeDialog = 1,
		AllowAltClickToolDragging = 2,
		AllowImageEditing = 4,
		AllowToolbarDeletion = 8
	}
}
