// Part of the Crystal Reports stand-in: the report's lines as a plain PDF (Helvetica, US Letter),
// one table cell after another, fitted to the page's width.
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

namespace CrystalDecisions.CrystalReports.Engine
{
	internal static class PlainPdf
	{
		public static byte[] Write(List<KeyValuePair<Font, string[]>> lines)
		{
			var pages = new List<StringBuilder>();
			StringBuilder page = null;
			float y = 0;
			foreach (var line in lines)
			{
				float size = line.Key.SizeInPoints;
				if (page == null || y - size * 1.4f < 50)
				{
					page = new StringBuilder();
					pages.Add(page);
					y = 742;
				}
				y -= size * 1.4f;
				float column = 512f / line.Value.Length;
				for (int c = 0; c < line.Value.Length; c++)
					page.AppendFormat(CultureInfo.InvariantCulture, "BT /F{0} {1} Tf {2} {3} Td ({4}) Tj ET\n",
						line.Key.Bold ? 2 : 1, size, 50 + c * column, y, Escape(line.Value[c]));
			}
			var objects = new List<string>();
			objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
			var kids = new StringBuilder();
			for (int i = 0; i < pages.Count; i++)
				kids.AppendFormat("{0} 0 R ", 5 + 2 * i);
			objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pages.Count + " >>");
			objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
			objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica-Bold /Encoding /WinAnsiEncoding >>");
			for (int i = 0; i < pages.Count; i++)
			{
				objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 3 0 R /F2 4 0 R >> >> /Contents " + (6 + 2 * i) + " 0 R >>");
				string content = pages[i].ToString();
				objects.Add("<< /Length " + Encoding.GetEncoding(1252).GetByteCount(content) + " >>\nstream\n" + content + "endstream");
			}
			var output = new MemoryStream();
			var offsets = new List<long>();
			Encoding enc = Encoding.GetEncoding(1252);
			WriteText(output, enc, "%PDF-1.4\n");
			for (int i = 0; i < objects.Count; i++)
			{
				offsets.Add(output.Position);
				WriteText(output, enc, (i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
			}
			long xref = output.Position;
			var table = new StringBuilder("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
			foreach (long offset in offsets)
				table.Append(offset.ToString("D10") + " 00000 n \n");
			table.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
			WriteText(output, enc, table.ToString());
			return output.ToArray();
		}

		private static string Escape(string text)
		{
			return (text ?? string.Empty).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
		}

		private static void WriteText(Stream stream, Encoding enc, string text)
		{
			byte[] bytes = enc.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
		}
	}
}
