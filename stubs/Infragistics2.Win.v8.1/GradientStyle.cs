// Stand-in for Infragistics' GradientStyle: how an appearance blends BackColor into BackColor2.
namespace Infragistics.Win
{
	public enum GradientStyle
	{
		Default = 0,
		None = 1,
		Vertical = 2,
		Horizontal = 3
	}
}
