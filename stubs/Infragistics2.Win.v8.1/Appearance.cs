// Stand-in for Infragistics' Appearance: the colours, image and font of a control or tool.
// Image is an Image, or an index into an image list.
using System.Drawing;

namespace Infragistics.Win
{
	public partial class Appearance
	{
		public Color BackColor { get; set; } = Color.Empty;

		public Color BackColor2 { get; set; } = Color.Empty;

		public GradientStyle BackGradientStyle { get; set; }

		public object Image { get; set; }

		public FontData FontData { get; } = new FontData();
	}
}
