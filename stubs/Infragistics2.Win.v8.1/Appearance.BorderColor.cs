// Stand-in for Infragistics' Appearance (continued): the border colour of the element it styles.
using System.Drawing;

namespace Infragistics.Win
{
	public partial class Appearance
	{
		public Color BorderColor { get; set; } = Color.Empty;
	}
}
