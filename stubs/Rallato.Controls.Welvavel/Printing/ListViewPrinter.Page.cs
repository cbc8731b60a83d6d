// Stand-in for Welvavel's list printer: the page's header and footer texts, the page setup dialog and
// the block formats that the List Manager (041) sets. The texts are kept as set; the stand-in's page
// holds the list header and rows.
using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel.Printing
{
	/// <summary>The sides of a block that a border pen is set for.</summary>
	[System.Flags]
	public enum Sides
	{
		None = 0,
		Left = 1,
		Top = 2,
		Right = 4,
		Bottom = 8,
		All = Left | Top | Right | Bottom
	}

	public partial class BlockFormat
	{
		/// <summary>A group header's usual format: bold text over a light band with a line below.</summary>
		public static BlockFormat GroupHeader()
		{
			var format = new BlockFormat { Font = new Font("Tahoma", 10, FontStyle.Bold), TextColor = Color.Black, BackgroundColor = Color.Gainsboro };
			format.SetBorderPen(Sides.Bottom, new Pen(Color.Black, 0.5f));
			return format;
		}

		/// <summary>A footer's usual format: small italic text.</summary>
		public static BlockFormat Footer()
		{
			return new BlockFormat { Font = new Font("Tahoma", 8, FontStyle.Italic), TextColor = Color.Black };
		}

		/// <summary>Sets the colour and width of the border on the given sides.</summary>
		public void SetBorderPen(Sides sides, Pen pen)
		{
			if ((sides & Sides.Left) != 0) { LeftBorderColor = pen.Color; LeftBorderWidth = pen.Width; }
			if ((sides & Sides.Top) != 0) { TopBorderColor = pen.Color; TopBorderWidth = pen.Width; }
			if ((sides & Sides.Right) != 0) { RightBorderColor = pen.Color; RightBorderWidth = pen.Width; }
			if ((sides & Sides.Bottom) != 0) { BottomBorderColor = pen.Color; BottomBorderWidth = pen.Width; }
		}
	}

	public partial class ListViewPrinter
	{
		/// <summary>The page header's text; tabs split it into left, centre and right, {0} takes the page number.</summary>
		public string Header { get; set; }

		/// <summary>The page footer's text, laid out as the header's.</summary>
		public string Footer { get; set; }

		/// <summary>Shows the page setup dialog for this document's page settings.</summary>
		public void PageSetup()
		{
			using (var dialog = new PageSetupDialog { Document = this })
				dialog.ShowDialog();
		}
	}
}
