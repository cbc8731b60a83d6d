// Stand-in for Infragistics' ToolTipImage: the image a tooltip shows (the callers' members only).
namespace Infragistics.Win
{
	public enum ToolTipImage
	{
		Default = 0
	}
}
