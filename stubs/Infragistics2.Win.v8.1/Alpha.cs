// Stand-in for Infragistics' Alpha: whether a colour of an appearance is drawn with its alpha level.
namespace Infragistics.Win
{
	public enum Alpha
	{
		Default = 0,
		UseAlphaLevel,
		Transparent
	}
}
