// Stand-in for Infragistics' appearance border extras: the base colour of 3D borders and whether the
// border colour uses its alpha level, kept as set.
using System.Drawing;

namespace Infragistics.Win
{
	public partial class Appearance
	{
		public Color BorderColor3DBase { get; set; } = Color.Empty;

		public Alpha BorderAlpha { get; set; } = Alpha.Default;
	}
}
