// Stand-in for Microsoft.Ink's editing modes of an InkOverlay: drawing, erasing, selecting.
namespace Microsoft.Ink
{
	public enum InkOverlayEditingMode
	{
		Ink = 0,
		Delete = 1,
		Select = 2
	}
}
