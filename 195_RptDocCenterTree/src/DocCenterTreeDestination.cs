using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;

namespace RptDocCenterTree
{
	/// <summary>
	/// Prints the tree report on the given printer: a title with the report date, then each folder
	/// with its entries indented by level.
	/// </summary>
	internal class DocCenterTreeDestination
	{
		private readonly DocCenterTreeDataSet m_treeDataSet;
		private readonly string m_printerName;

		public DocCenterTreeDestination(DocCenterTreeDataSet treeDataSet, string printerName)
		{
			m_treeDataSet = treeDataSet;
			m_printerName = printerName;
		}

		/// <summary>
		/// The report's lines, each with its level (0 for the title, 1 for a root).
		/// </summary>
		internal List<KeyValuePair<int, string>> GetLines()
		{
			var lines = new List<KeyValuePair<int, string>>();
			DataTable main = m_treeDataSet.Tables["MainData"];
			string date = main.Rows.Count > 0 ? main.Rows[0]["ReportDate"].ToString() : string.Empty;
			lines.Add(new KeyValuePair<int, string>(0, "Document Center " + date));
			foreach (DataRow root in m_treeDataSet.Tables["Root"].Rows)
			{
				lines.Add(new KeyValuePair<int, string>(1, root["Value"].ToString()));
				foreach (DataRow level1 in m_treeDataSet.Tables["level1"].Select("RootID = " + root["RootID"]))
				{
					AddLine(lines, 2, level1["Level1Value"]);
					foreach (DataRow level2 in m_treeDataSet.Tables["level2"].Select("Level1ID = " + level1["Level1ID"]))
					{
						AddLine(lines, 3, level2["Level2Value"]);
						foreach (DataRow level3 in m_treeDataSet.Tables["level3"].Select("Level2ID = " + level2["Level2ID"]))
						{
							AddLine(lines, 4, level3["Level3Value"]);
						}
					}
				}
			}
			return lines;
		}

		private static void AddLine(List<KeyValuePair<int, string>> lines, int level, object value)
		{
			// The empty rows that stand for a folder without entries print nothing.
			if (value != DBNull.Value && value.ToString().Length > 0)
				lines.Add(new KeyValuePair<int, string>(level, value.ToString()));
		}

		/// <summary>
		/// Prints the given number of copies; fromPage and toPage of 0 print every page.
		/// </summary>
		public void PrintReport(int copies, int fromPage, int toPage)
		{
			List<KeyValuePair<int, string>> lines = GetLines();
			int next = 0;
			int page = 1;
			using (var titleFont = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold))
			using (var font = new Font(FontFamily.GenericSansSerif, 10))
			using (var document = new PrintDocument())
			{
				document.DocumentName = "Document Center";
				if (!string.IsNullOrEmpty(m_printerName))
					document.PrinterSettings.PrinterName = m_printerName;
				document.PrinterSettings.Copies = (short)Math.Max(1, copies);
				document.PrintPage += (s, e) =>
				{
					// Pages before the range are laid out but not drawn.
					do
					{
						bool draw = fromPage <= 0 || page >= fromPage;
						float y = e.MarginBounds.Top;
						while (next < lines.Count)
						{
							Font lineFont = lines[next].Key == 0 ? titleFont : font;
							float height = lineFont.GetHeight(e.Graphics) + 2;
							if (y + height > e.MarginBounds.Bottom)
								break;
							if (draw)
								e.Graphics.DrawString(lines[next].Value, lineFont, Brushes.Black, e.MarginBounds.Left + 20 * Math.Max(0, lines[next].Key - 1), y);
							y += height;
							next++;
						}
						page++;
						if (draw)
							break;
					} while (next < lines.Count);
					e.HasMorePages = next < lines.Count && (toPage <= 0 || page <= toPage);
				};
				document.Print();
			}
		}
	}
}
