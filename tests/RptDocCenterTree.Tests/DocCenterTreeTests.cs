using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Rallato.Common.Reports;
using Rallato.POAssist.Documents;
using Rallato.ReportEngine;
using Xunit;

namespace RptDocCenterTree.Tests
{
    public class DocCenterTreeTests
    {
        class TreeReport : IDocCenterTreeReport { public object TreeNodes { get; set; } }

        /// <summary>
        /// The Document Center's tree: a patient, a folder and a document that carries its note.
        /// </summary>
        static TreeReport Tree()
        {
            var tree = new UltraTree();
            UltraTreeNode folder = tree.Nodes.Add("p1", "Smith, Anna").Nodes.Add("f1", "X-Rays");
            folder.Nodes.Add("d1", "Bitewings").Tag = new DCDocumentAttachment(new DCDocument { Note = "Four bitewings" });
            return new TreeReport { TreeNodes = tree.Nodes };
        }

        /// <summary>
        /// Presses the button of the print dialog once it is up, as the user would.
        /// </summary>
        static void PressInPrintDialog(string button)
        {
            var timer = new Timer { Interval = 500 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "Print");
                Button b = dialog?.Controls.Cast<Control>().OfType<Button>().FirstOrDefault(x => x.Text == button);
                if (b == null)
                    return;
                timer.Stop();
                dialog.BeginInvoke(new MethodInvoker(b.PerformClick));
            };
            timer.Start();
        }

        [Fact]
        public void TreeIsSentToThePrinterChosenInThePrintDialog()
        {
            PressInPrintDialog("OK");
            Assert.Equal(EPrintStatus.Printed, new ReportGenerator().RunReport("DocCenterTree", "", Tree()));
        }

        [Fact]
        public void WithoutTheDocCenterPrintRightNothingIsAsked()
        {
            // The native core's password check (its stand-in) refuses the rights listed here.
            Environment.SetEnvironmentVariable("RALLATO_DENIED_RIGHTS", ((int)Rallato.Common.Security.EPermission.DocCenterPrint).ToString());
            try
            {
                Assert.Equal(EPrintStatus.Error, new ReportGenerator().RunReportSteps("DocCenterTree", "", Tree()));
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Text == "Print");
            }
            finally
            {
                Environment.SetEnvironmentVariable("RALLATO_DENIED_RIGHTS", null);
            }
        }
    }
}
