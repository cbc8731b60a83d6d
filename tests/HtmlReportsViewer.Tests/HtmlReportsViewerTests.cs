using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using HtmlReportsViewer.ReportProcessors;
using Rallato.Common.ReportViewControl;
using Xunit;

namespace HtmlReportsViewer.Tests
{
	public class HtmlReportsViewerTests
	{
		const string PerioXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?><PerioPrint xmlns=\"www.pelnero.com\">"
			+ "<ReportInfo><Patient><Name>Ann Lee</Name></Patient></ReportInfo>"
			+ "<PrintableReports><DataChart>True</DataChart><GraphicChart>False</GraphicChart><ExamInformation>TRUE</ExamInformation></PrintableReports>"
			+ "<Exam><Tooth1><ToothCode>3</ToothCode></Tooth1><Tooth17><ToothCode>0</ToothCode></Tooth17></Exam></PerioPrint>";

		[Fact]
		public void TransformsPerioXmlToOnePagePerCheckedReport()
		{
			List<string> pages = new PerioHtmlReportsProcessor().PrepareReportPages(PerioXml);
			Assert.Equal(2, pages.Count);
			Assert.Contains("Perio Data Chart", pages[0]);
			Assert.Contains("Ann Lee", pages[0]);
			Assert.Contains("ToothMandibular", pages[0]);
			Assert.Contains("Exam Information", pages[1]);
		}

		[Fact]
		public void BadReportDataRaisesErrorAndPrintsNothing()
		{
			using (var viewer = new HtmlReportViewControl(new PerioHtmlReportsProcessor(), true))
			{
				var states = new List<EDocLoadState>();
				viewer.PreviewControl.OnDocumentStateChanged += states.Add;
				viewer.AddReportData("<PerioPrint>");
				viewer.PreviewControl.PrintWithoutView();
				Assert.Equal(new List<EDocLoadState> { EDocLoadState.Error, EDocLoadState.Abort }, states);
				Assert.Equal(0, viewer.PreviewControl.NumberOfPages);
			}
		}

		[Fact]
		public void SplitsTreatmentCaseIntoPagesFromScriptInfo()
		{
			var script = new ScriptManager("<TxCaseReport><PrintOptions/><Procedures><ProcRec><Code>D1110</Code><Note>n</Note></ProcRec>"
				+ "<ProcRec><Code>D2391</Code><Note>m</Note></ProcRec></Procedures></TxCaseReport>");
			script.GetPageInfoFromJS("[{\"From\":0,\"Till\":0},{\"From\":1,\"Till\":1,\"Summary\":true}]");
			Assert.True(script.IsReady);
			Assert.False(script.IsReady);
			var pages = script.XmlTxProcedurePages;
			Assert.Equal("D1110", pages[0].Descendants("Code").Single().Value);
			Assert.Equal("D2391", pages[1].Descendants("Code").Single().Value);
			Assert.Equal("True", pages[1].Descendants("ShowContinued").Single().Value);
			Assert.Equal("True", pages[1].Descendants("ShowSummary").Single().Value);
		}

		[Fact]
		public void ANoteRunOnToTheNextPageKeepsTheVisitTotalWhereItEnds()
		{
			var script = new ScriptManager("<TxCaseReport><PrintOptions/><Procedures><ProcRec><Code>D1110</Code><Note>cleaning done</Note>"
				+ "<VisitTotal visible=\"True\"/></ProcRec></Procedures></TxCaseReport>");
			script.GetPageInfoFromJS("[{\"From\":0,\"Till\":0,\"Notes\":{\"ProcedureNumber\":1,\"From\":0,\"Till\":9}},"
				+ "{\"NoteFromPreviousProcedure\":{\"ProcedureNumber\":1,\"From\":9}}]");
			var totals = script.XmlTxProcedurePages.Select(p => p.Descendants("VisitTotal").Single().Attribute("visible").Value);
			Assert.Equal(new[] { "False", "True" }, totals);
		}

		// Mono's WebBrowser has no engine, so this viewer draws each page image itself instead of
		// capturing the browser; the page list, navigation and preview loading are the control's own.
		class NoBrowserViewControl : HtmlViewControl
		{
			public NoBrowserViewControl() : base(new FakeHtmlReportProcessor(3)) { }

			protected override void PrepareBitmapsForPrinting()
			{
				foreach (string page in HtmlPages)
				{
					string png = Path.GetTempFileName() + ".png";
					using (var bitmap = new Bitmap(20, 20)) bitmap.Save(png);
					HtmlPagesPreviews.Add(png);
				}
			}
		}

		[Fact]
		public void NavigatesPagesWithinBounds()
		{
			using (var viewer = new NoBrowserViewControl())
			{
				viewer.AddData("<Data/>");
				Assert.Equal(3, viewer.NumberOfPages);
				viewer.NextPage();
				viewer.NextPage();
				viewer.NextPage();
				Assert.Equal(3, viewer.CurrentPage);
				viewer.PreviousPage();
				Assert.Equal(2, viewer.CurrentPage);
				viewer.FirstPage();
				viewer.PreviousPage();
				Assert.Equal(1, viewer.CurrentPage);
			}
		}
	}
}
