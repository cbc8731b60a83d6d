// Stand-in for Microsoft.Ink's pen tips.
namespace Microsoft.Ink
{
	public enum PenTip
	{
		Ball = 0,
		Rectangle = 1
	}
}
