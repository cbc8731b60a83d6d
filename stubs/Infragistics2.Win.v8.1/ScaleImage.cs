// Stand-in for Infragistics' ScaleImage: when an image is scaled to its box.
namespace Infragistics.Win
{
	public enum ScaleImage
	{
		Never = 0,
		Always = 1,
		OnlyWhenNeeded = 2
	}
}
