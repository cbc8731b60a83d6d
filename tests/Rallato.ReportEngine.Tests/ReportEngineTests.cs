using System;
using System.IO;
using System.Windows.Forms;
using Rallato.Common.Reports;
using Rallato.ReportBase;
using Rallato.ReportEngine;
using Xunit;

namespace RptEngineTry
{
    /// <summary>
    /// A report that the engine loads from Reports\EngineTest\RptEngineTry.DLL (a copy of this assembly);
    /// the steps it runs are kept in the AppDomain, which both copies share.
    /// </summary>
    public class EngineTry : IBaseReport
    {
        string data;
        static void Log(string step) { AppDomain.CurrentDomain.SetData("steps", AppDomain.CurrentDomain.GetData("steps") + step + " "); }
        public bool VerifyExeData(object exeData) { Log("verify"); data = exeData as string; return data != null; }
        public object GetDataForTheDialog() { return data; }
        public DialogResult RunDialog(object d) { Log("dialog"); return (string)d == "cancel" ? DialogResult.Cancel : DialogResult.OK; }
        public object GetDataForGathering() { return data; }
        public EReportStatus GatherReportData(object d) { Log("gather"); return EReportStatus.DataGathered; }
        public object GetDataForFormatting() { return data; }
        public EReportStatus FormatData(object d) { Log("format"); return EReportStatus.DataFormated; }
        public object GetFormattedData() { return "<" + data + ">"; }
        public EReportStatus SetupDataDestinationObject(object d) { Log("destination"); return EReportStatus.DestinationObjectCreated; }
        public object GetDataDestinationObject() { return "printer"; }
        public EReportStatus SendReportToDestination(object d, object dest) { Log("send " + d + " to " + dest); return data == "preview" ? EReportStatus.ReportPreviewed : EReportStatus.ReportPrinted; }
    }

    public class ReportEngineTests : IDisposable
    {
        readonly string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", "EngineTest");

        public ReportEngineTests()
        {
            Directory.CreateDirectory(folder);
            File.Copy(typeof(EngineTry).Assembly.Location, Path.Combine(folder, "RptEngineTry.DLL"), true);
            AppDomain.CurrentDomain.SetData("steps", "");
        }

        public void Dispose() { Directory.Delete(folder, true); }

        [Fact]
        public void ReportIsLoadedByNameAndRunThroughEveryStep()
        {
            Assert.Equal(EPrintStatus.Printed, new ReportGenerator().RunReport("EngineTry", "EngineTest", "letters"));
            Assert.Equal("verify dialog gather format destination send <letters> to printer ", AppDomain.CurrentDomain.GetData("steps"));
        }

        [Fact]
        public void AShownPreviewIsReportedAsDisplayed()
        {
            Assert.Equal(EPrintStatus.Displayed, new ReportGenerator().RunReportSteps("EngineTry", "EngineTest", "preview"));
        }

        [Fact]
        public void CancelledDialogStopsBeforeGathering()
        {
            Assert.Equal(EPrintStatus.UnPrinted, new ReportGenerator().RunReport("EngineTry", "EngineTest", "cancel"));
            Assert.Equal("verify dialog ", AppDomain.CurrentDomain.GetData("steps"));
        }
    }
}
