using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.Controls.Welvavel.Printing
{
	public partial class ListViewPrinter
	{
		private int _nextRow;

		/// <summary>The list whose shown columns and rows are printed.</summary>
		public ObjectListView ListView { get; set; }

		/// <summary>Shows the print preview of the list (the print dialog's preview window).</summary>
		public void PrintPreview()
		{
			using (var preview = new PrintPreviewDialog { Document = this })
				preview.ShowDialog();
		}

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			_nextRow = 0;
		}

		/// <summary>Prints the column headers, then as many rows as the page takes, with the rows' cell text.</summary>
		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			if (ListView == null)
				return;
			var columns = ListView.Columns.OfType<OLVColumn>().OrderBy(c => c.DisplayIndex).ToList();
			Font font = ListFont ?? ListView.Font;
			float lineHeight = font.GetHeight(e.Graphics) + 2;
			float totalWidth = Math.Max(1, columns.Sum(c => c.Width));
			float scale = IsShrinkToFit ? Math.Min(1f, e.MarginBounds.Width / totalWidth) : 1f;
			float y = e.MarginBounds.Top;

			if (_nextRow == 0 || IsListHeaderOnEachPage)
			{
				PrintRow(e.Graphics, columns.Select(c => c.Text).ToList(), columns, font, e.MarginBounds.Left, y, scale);
				y += lineHeight;
			}
			while (_nextRow < ListView.Items.Count && y + lineHeight <= e.MarginBounds.Bottom)
			{
				ListViewItem item = ListView.Items[_nextRow++];
				PrintRow(e.Graphics, columns.Select(c => c.Index < item.SubItems.Count ? item.SubItems[c.Index].Text : string.Empty).ToList(), columns, font, e.MarginBounds.Left, y, scale);
				y += lineHeight;
			}
			e.HasMorePages = _nextRow < ListView.Items.Count;
		}

		private static void PrintRow(Graphics g, System.Collections.Generic.List<string> cells, System.Collections.Generic.List<OLVColumn> columns, Font font, float x, float y, float scale)
		{
			for (int i = 0; i < cells.Count; i++)
			{
				float width = columns[i].Width * scale;
				g.DrawString(cells[i], font, Brushes.Black, new RectangleF(x, y, width, font.GetHeight(g) + 2));
				x += width;
			}
		}
	}
}
