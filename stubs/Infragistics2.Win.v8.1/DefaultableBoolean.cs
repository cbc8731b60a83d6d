// Stand-in for Infragistics' DefaultableBoolean: a boolean setting that may be left to its default.
namespace Infragistics.Win
{
	public enum DefaultableBoolean
	{
		Default = 0,
		True = 1,
		False = 2
	}
}
