// Stand-in for Crystal Reports' report document. The real engine lays a report out from its .rpt
// design, which is not rebuilt here: this one holds the report's data source and lays it out
// plainly - a title (the report's class name, a TextObject) and, for each table of the data
// source, a heading and one line a row, a column a FieldObject - in the fonts of those objects; a
// field whose bytes are a picture (a BLOB picture field, such as a signature) is printed as that
// picture, an inch high at most, below its line's text, the line's pictures side by side.
// It prints those pages through the framework's printing and exports them to disk as a PDF
// (PortableDocFormat) or as the data source's XML (CrystalReport).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	public partial class ReportDocument : IDisposable
	{
		private DataSet dataSource;
		private readonly TextObject title;
		private readonly Section detailSection = new Section();
		private const float PictureHeight = 72f;   // points
		// The pictures of a line's cells (null where a cell holds text), by the line's cells.
		private static readonly ConditionalWeakTable<string[], Image[]> pictures = new ConditionalWeakTable<string[], Image[]>();

		public ReportDocument()
		{
			title = new TextObject("Title", GetType().Name, new Font("Arial", 17, FontStyle.Bold));
			var header = new Section();
			header.ReportObjects.Add(title);
			ReportDefinition = new ReportDefinition();
			ReportDefinition.Sections.Add(header);
			ReportDefinition.Sections.Add(detailSection);
			PrintOptions = new PrintOptions();
			ExportOptions = new ExportOptions();
		}

		public ReportDefinition ReportDefinition { get; private set; }
		public PrintOptions PrintOptions { get; private set; }
		public ExportOptions ExportOptions { get; private set; }

		/// <summary>
		/// The report's data: each column of its tables becomes a field of the details section.
		/// </summary>
		public void SetDataSource(DataSet dataSet)
		{
			dataSource = dataSet;
			detailSection.ReportObjects.Clear();
			if (dataSet == null)
				return;
			foreach (DataTable table in dataSet.Tables)
				foreach (DataColumn column in table.Columns)
					detailSection.ReportObjects.Add(new FieldObject(table.TableName + "." + column.ColumnName, new Font("Arial", 9)));
		}

		public void Close()
		{
			dataSource = null;
		}

		public void Dispose()
		{
			Close();
		}

		/// <summary>
		/// The report's lines, each a font and its cells.
		/// </summary>
		internal List<KeyValuePair<Font, string[]>> GetLines()
		{
			var lines = new List<KeyValuePair<Font, string[]>>();
			lines.Add(new KeyValuePair<Font, string[]>(title.Font, new[] { title.Text }));
			if (dataSource == null)
				return AddSubreportLines(lines);
			foreach (DataTable table in dataSource.Tables)
			{
				var fields = new List<FieldObject>();
				foreach (ReportObject o in detailSection.ReportObjects)
					if (o.Name.StartsWith(table.TableName + ".", StringComparison.Ordinal))
						fields.Add((FieldObject)o);
				Font font = fields.Count > 0 ? fields[0].Font : title.Font;
				var heading = new string[table.Columns.Count];
				for (int i = 0; i < heading.Length; i++)
					heading[i] = table.Columns[i].ColumnName;
				lines.Add(new KeyValuePair<Font, string[]>(new Font(font, FontStyle.Bold), heading));
				foreach (DataRow row in table.Rows)
				{
					var cells = new string[table.Columns.Count];
					Image[] images = null;
					for (int i = 0; i < cells.Length; i++)
					{
						Image image = Picture(row[i] as byte[]);
						if (image != null)
							(images ?? (images = new Image[cells.Length]))[i] = image;
						cells[i] = image != null ? string.Empty : Convert.ToString(row[i]);
					}
					if (images != null)
						pictures.Add(cells, images);
					lines.Add(new KeyValuePair<Font, string[]>(font, cells));
				}
			}
			return AddSubreportLines(lines);
		}

		/// <summary>
		/// The index of the first line of each page, for pages of the given height (in points).
		/// </summary>
		internal List<int> Paginate(List<KeyValuePair<Font, string[]>> lines, float pageHeight)
		{
			var starts = new List<int> { 0 };
			float y = 0;
			for (int i = 0; i < lines.Count; i++)
			{
				float h = LineHeight(lines[i]);
				if (y + h > pageHeight && y > 0)
				{
					starts.Add(i);
					y = 0;
				}
				y += h;
			}
			return starts;
		}

		/// <summary>
		/// Draws one page (numbered from 1) into the bounds, which are in hundredths of an inch, in
		/// display units or (printing) in points: Mono prints text in points whatever the page
		/// unit, and pictures in the page unit.
		/// </summary>
		internal void DrawPage(Graphics g, RectangleF bounds, int page, GraphicsUnit drawUnit = GraphicsUnit.Display)
		{
			List<KeyValuePair<Font, string[]>> lines = GetLines();
			List<int> starts = Paginate(lines, bounds.Height * 0.72f);
			if (page < 1 || page > starts.Count)
				return;
			int end = page < starts.Count ? starts[page] : lines.Count;
			GraphicsUnit unit = g.PageUnit;
			g.PageUnit = drawUnit;
			float scale = drawUnit == GraphicsUnit.Point ? 0.72f : 1f;
			float left = bounds.Left * scale, width = bounds.Width * scale;
			float y = bounds.Top * scale;
			for (int i = starts[page - 1]; i < end; i++)
			{
				string[] cells = lines[i].Value;
				float column = width / cells.Length;
				Image[] images;
				pictures.TryGetValue(cells, out images);
				for (int c = 0; c < cells.Length; c++)
					g.DrawString(cells[c], lines[i].Key, Brushes.Black, left + c * column, y);
				if (images != null)
				{
					Image[] shown = Array.FindAll(images, image => image != null);
					float slot = width / shown.Length;
					for (int k = 0; k < shown.Length; k++)
					{
						float height = Math.Min(PictureHeight / 0.72f * scale, slot * shown[k].Height / shown[k].Width);
						g.DrawImage(shown[k], left + k * slot, y + lines[i].Key.SizeInPoints * 1.4f / 0.72f * scale, height * shown[k].Width / shown[k].Height, height);
					}
				}
				y += LineHeight(lines[i]) / 0.72f * scale;
			}
			g.PageUnit = unit;
		}

		private float LineHeight(KeyValuePair<Font, string[]> line)
		{
			Image[] images;
			float text = line.Key.SizeInPoints * 1.4f;
			return pictures.TryGetValue(line.Value, out images) ? text + PictureHeight : text;
		}

		/// <summary>The picture that a field's bytes hold; null for other bytes.</summary>
		private static Image Picture(byte[] bytes)
		{
			if (bytes == null || bytes.Length == 0)
				return null;
			try
			{
				using (var stream = new MemoryStream(bytes))
				using (Image image = Image.FromStream(stream))
					return new Bitmap(image);
			}
			catch (Exception e) when (e is ArgumentException || e is OutOfMemoryException)
			{
				return null;
			}
		}

		internal int PageCount(float pageHeight)
		{
			return Paginate(GetLines(), pageHeight * 0.72f).Count;
		}

		/// <summary>
		/// Prints the pages from startPage to endPage (0 and 0: all) on PrintOptions.PrinterName, or
		/// on the default printer when that is empty.
		/// </summary>
		public virtual void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
		{
			using (var document = new PrintDocument())
			{
				if (!string.IsNullOrEmpty(PrintOptions.PrinterName))
					document.PrinterSettings.PrinterName = PrintOptions.PrinterName;
				document.PrinterSettings.Copies = (short)Math.Max(1, nCopies);
				document.PrinterSettings.Collate = collated;
				document.DefaultPageSettings.Landscape = PrintOptions.PaperOrientation == PaperOrientation.Landscape;
				int page = startPageN > 0 ? startPageN : 1;
				document.PrintPage += (s, e) =>
				{
					int last = PageCount(e.MarginBounds.Height);
					if (endPageN > 0 && endPageN < last)
						last = endPageN;
					DrawPage(e.Graphics, e.MarginBounds, page, GraphicsUnit.Point);
					page++;
					e.HasMorePages = page <= last;
				};
				document.Print();
			}
		}

		/// <summary>
		/// Writes the report to ExportOptions' disk file.
		/// </summary>
		public virtual void Export()
		{
			var disk = ExportOptions.DestinationOptions as DiskFileDestinationOptions;
			if (ExportOptions.ExportDestinationType != ExportDestinationType.DiskFile || disk == null || string.IsNullOrEmpty(disk.DiskFileName))
				throw new InvalidOperationException("Missing parameter values: no disk file to export to.");
			if (ExportOptions.ExportFormatType == ExportFormatType.CrystalReport)
			{
				DataWithSubreports().WriteXml(disk.DiskFileName, XmlWriteMode.WriteSchema);
			}
			else if (ExportOptions.ExportFormatType == ExportFormatType.PortableDocFormat)
			{
				File.WriteAllBytes(disk.DiskFileName, PlainPdf.Write(GetLines()));
			}
			else
			{
				throw new NotSupportedException("Export format not supported: " + ExportOptions.ExportFormatType);
			}
		}
	}

	/// <summary>
	/// A report class generated from a report's design.
	/// </summary>
	public partial class ReportClass : ReportDocument
	{
	}

	public class PrintOptions
	{
		public string PrinterName { get; set; } = string.Empty;
		public PaperOrientation PaperOrientation { get; set; } = PaperOrientation.Portrait;
	}
}
