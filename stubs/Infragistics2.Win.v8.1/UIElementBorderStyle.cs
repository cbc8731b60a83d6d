// Stand-in for Infragistics' UIElementBorderStyle: how a UI element's border is drawn.
namespace Infragistics.Win
{
	public enum UIElementBorderStyle
	{
		Default = 0,
		None = 1,
		Solid = 2,
		Inset = 3,
		Raised = 4,
		Dotted = 5,
		RaisedSoft = 6,
		Etched = 7
	}
}
