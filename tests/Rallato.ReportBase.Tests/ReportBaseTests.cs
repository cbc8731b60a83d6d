using System.Linq;
using System.Windows.Forms;
using Rallato.ReportBase;
using Xunit;

namespace Rallato.ReportBase.Tests
{
	public class ReportBaseTests
	{
		class Formatter : XMLFormatterBase
		{
			public string Build(string name, string text)
			{
				var root = m_xmlDoc.CreateElement("Report");
				m_xmlDoc.AppendChild(root);
				AddNode(root, "Name", name);
				AddParagraphNode(root, "Notes", text, true);
				AddNode(root, "Color", GetColorXMLString(System.Drawing.Color.FromArgb(10, 200, 5)));
				return GetXMLString();
			}
		}

		[Fact]
		public void FormatsReportDataAsXml()
		{
			string xml = new Formatter().Build(null, "a\nb");
			Assert.Equal("<Report><Name>\u00A0</Name><Notes NumParagraphs=\"1\"><Paragraph>ab</Paragraph></Notes><Color>0x0AC805</Color></Report>", xml);
		}

		[Fact]
		public void ShowsProgressUntilFinished()
		{
			using (var caller = new Form())
			{
				caller.Show();
				var status = new ReportStatusForm();
				status.SetupAndShow(caller, "Gathering", false, 2, true);
				Assert.True(status.ShowProgress("Formatting"));
				Assert.True(status.UpdateProgress(50));
				Assert.Equal(Cursors.WaitCursor, caller.Cursor);
				status.Finish(caller);
				Assert.True(status.IsDisposed);
				Assert.Equal(Cursors.Default, caller.Cursor);
			}
		}

		[Fact]
		public void SavesOptionsUnderNewName()
		{
			var saved = new SaveOptionsCollection();
			saved.Add(new CurrentOptionsBase { Title = "Monthly" });
			var timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				var dlg = Application.OpenForms.OfType<SaveCurrentOptionsForm>().FirstOrDefault();
				if (dlg == null) return;
				timer.Stop();
				((Button)dlg.AcceptButton).PerformClick();
			};
			timer.Start();
			// "Weekly" is new, so OK saves it beside "Monthly".
			var result = SaveCurrentOptionsForm.Launch(ref saved, new CurrentOptionsBase(), -1, " Weekly ");
			Assert.Equal(ECaseOptionReturnValue.OK, result);
			Assert.Equal(new[] { "Monthly", "Weekly" }, saved.Cast<CurrentOptionsBase>().Select(o => o.Title).ToArray());
		}
	}
}
