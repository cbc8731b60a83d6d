// Stand-in for Crystal Reports' WinForms viewer: shows the report source's pages (as the engine
// stand-in lays them out) one at a time, zoomed, with the viewer's status bar (current and total
// page), page navigation, text search and export to a PDF file that the user picks.
using System;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Windows.Forms
{
	public enum ToolPanelViewType
	{
		None = 0,
		GroupTree = 1,
		ParameterPanel = 2
	}

	public class CrystalReportViewer : UserControl
	{
		// A page is laid out on US Letter, 1 pixel a hundredth of an inch, with half-inch margins.
		private static readonly RectangleF PageBounds = new RectangleF(50, 50, 750, 1000);
		private readonly Panel pagePanel = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.AppWorkspace };
		private readonly PictureBox pageBox = new PictureBox { SizeMode = PictureBoxSizeMode.StretchImage, BackColor = Color.White };
		private readonly StatusBar statusBar = new StatusBar { ShowPanels = true, Dock = DockStyle.Bottom };
		private object reportSource;
		private int currentPage = 1;
		private int zoom = 1;

		public CrystalReportViewer()
		{
			statusBar.Panels.Add(new StatusBarPanel { AutoSize = StatusBarPanelAutoSize.Spring });
			statusBar.Panels.Add(new StatusBarPanel { AutoSize = StatusBarPanelAutoSize.Contents });
			pagePanel.Controls.Add(pageBox);
			Controls.Add(pagePanel);
			Controls.Add(statusBar);
			pagePanel.Resize += delegate { ShowPage(); };
		}

		public int ActiveViewIndex { get; set; }
		public bool DisplayToolbar { get; set; }
		public bool EnableDrillDown { get; set; }
		public string SelectionFormula { get; set; }
		public bool ShowRefreshButton { get; set; }
		public ToolPanelViewType ToolPanelView { get; set; }
		public string ViewTimeSelectionFormula { get; set; }

		public object ReportSource
		{
			get { return reportSource; }
			set
			{
				reportSource = value;
				currentPage = 1;
				ShowPage();
			}
		}

		/// <summary>
		/// The status bar: panel 0 the current page, panel 1 the total pages.
		/// </summary>
		protected StatusBar ViewerStatusBar
		{
			get { return statusBar; }
		}

		private ReportDocument Report
		{
			get { return reportSource as ReportDocument; }
		}

		private int PageCount
		{
			get { return Report == null ? 0 : Report.PageCount(PageBounds.Height); }
		}

		public int GetCurrentPageNumber()
		{
			return currentPage;
		}

		public void ShowFirstPage() { ShowNthPage(1); }
		public void ShowLastPage() { ShowNthPage(PageCount); }
		public void ShowNextPage() { ShowNthPage(currentPage + 1); }
		public void ShowPreviousPage() { ShowNthPage(currentPage - 1); }

		public void ShowNthPage(int pageNumber)
		{
			currentPage = Math.Max(1, Math.Min(pageNumber, Math.Max(1, PageCount)));
			ShowPage();
		}

		/// <summary>
		/// 1 fits the page's width, 2 the whole page, any other value is a percentage.
		/// </summary>
		public void Zoom(int zoomLevel)
		{
			zoom = zoomLevel;
			ShowPage();
		}

		/// <summary>
		/// Goes to the first page from the current one on that holds the text.
		/// </summary>
		public bool SearchForText(string text)
		{
			ReportDocument report = Report;
			if (report == null)
				return false;
			var lines = report.GetLines();
			var starts = report.Paginate(lines, PageBounds.Height * 0.72f);
			for (int page = currentPage; page <= starts.Count; page++)
			{
				int end = page < starts.Count ? starts[page] : lines.Count;
				for (int i = starts[page - 1]; i < end; i++)
					foreach (string cell in lines[i].Value)
						if (cell != null && cell.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0)
						{
							ShowNthPage(page);
							return true;
						}
			}
			return false;
		}

		/// <summary>
		/// Asks for a file name and exports the report there as a PDF.
		/// </summary>
		public void ExportReport()
		{
			ReportDocument report = Report;
			if (report == null)
				return;
			using (var dialog = new SaveFileDialog { Filter = "Adobe Acrobat (*.pdf)|*.pdf", DefaultExt = "pdf" })
			{
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				report.ExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
				report.ExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
				report.ExportOptions.DestinationOptions = new DiskFileDestinationOptions { DiskFileName = dialog.FileName };
				report.Export();
			}
		}

		public override void Refresh()
		{
			ShowPage();
			base.Refresh();
		}

		private void ShowPage()
		{
			int pages = PageCount;
			statusBar.Panels[0].Text = "Current Page No.: " + (pages == 0 ? 0 : currentPage);
			statusBar.Panels[1].Text = "Total Page No.: " + pages;
			Image old = pageBox.Image;
			var bitmap = new Bitmap(850, 1100);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				if (Report != null)
					Report.DrawPage(g, PageBounds, currentPage);
			}
			pageBox.Image = bitmap;
			if (old != null)
				old.Dispose();
			float scale = zoom == 1 ? (pagePanel.ClientSize.Width - 20) / 850f
				: zoom == 2 ? (pagePanel.ClientSize.Height - 10) / 1100f
				: zoom / 100f;
			scale = Math.Max(0.1f, scale);
			pageBox.Size = new Size((int)(850 * scale), (int)(1100 * scale));
		}
	}
}
