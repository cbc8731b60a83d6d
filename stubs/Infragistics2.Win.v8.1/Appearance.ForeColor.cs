// Stand-in for Infragistics' Appearance: its text colour.
using System.Drawing;

namespace Infragistics.Win
{
	public partial class Appearance
	{
		public Color ForeColor { get; set; } = Color.Empty;
	}
}
