using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Rallato.Common.Forms;
using Rallato.Common.Reports;
using Rallato.Common.Security;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.ReportManager.Core.Data;
using Rallato.Report.ProcCodeList;
using Xunit;

namespace Rallato.ReportManager.Tests
{
    /// <summary>
    /// The Report Manager (174) on the practice database with the Procedure Code List (135) registered as this
    /// machine's report template: its view model and DAO as the form joins them. The plug-in's signature check
    /// refuses the unsigned template, so the tests start just behind it (BehindSignatureCheckDao), and behind
    /// the template's WPF settings window, whose settings the test writes. (The 059-based templates, 109, 117,
    /// 230, do not load under Mono: their base class holds a WPF window type.)
    /// </summary>
    public class ReportManagerTests : IDisposable
    {
        private const string ProcCodeListGuid = "C0120883-6CDA-45D7-B472-2BBE0660E4C8";
        private const string Description = "RM174 Procedure Code List";
        private const string Code = "R1741";

        private readonly IConnection _connection = Manager.GetNewConnection();
        private readonly Messages _messages = new Messages();
        private readonly BehindSignatureCheckDao _dao;
        private readonly ReportManagerViewModel _viewModel;

        public ReportManagerTests()
        {
            Clean();
            Sql("INSERT INTO admin.partnercomp (guid, machinename, componenttype, componentstate, title, assemblyname, assemblydir, classname) VALUES (?, ?, 2, 0, 'Procedure Code List', 'Rallato.Report.ProcCodeList.dll', '~EXEPATH~', 'Rallato.Report.ProcCodeList.ProcedureCodeList')",
                ProcCodeListGuid, Environment.MachineName);
            Sql("INSERT INTO admin.proccode (proccodeid, adacode, descript, abbrevdescript, category, minlen, followup, diagcode, donotbillinsflag, treatmentarea, appttype, paintid) VALUES (990175, ?, 'Prophy RM174', 'Pro174', 1, 30, 0, 0, 0, 2, 0, 0)", Code);
            _dao = new BehindSignatureCheckDao();
            _viewModel = new ReportManagerViewModel(_dao, _messages);
        }

        public void Dispose()
        {
            _viewModel.CleanUp();
            var manager = new Rallato.ReportManager.Core.ReportDataManager(_connection);
            manager.Delete(manager.GetReports(true).Where(r => r.Description == Description).ToList());
            Clean();
            _connection.Dispose();
        }

        [Fact]
        public void RegisteredTemplatesAreListedAndTheUnsignedPlugInIsRefused()
        {
            var record = _viewModel.GetReportTemplates().Single(t => t.GUID == ProcCodeListGuid);

            Assert.Equal("Procedure Code List", record.Title);
            Assert.Contains(_viewModel.Commands, c => c.Description == "Procedure Code List");
            // The program's own instantiation goes through FDD_SFSK, which refuses the unsigned assembly.
            Assert.Null(record.GetReportTemplateInstance());
        }

        [Fact]
        public async Task ReportIsGeneratedFromTemplateAndStored()
        {
            var report = await Generate();

            var stored = _dao.GetReports(true).Single(r => r.Id == report.Id);
            Assert.Equal(EEnhancedReportStatus.Generated, stored.Status);
            Assert.Equal(ERegisteredReportDataType.HTMLFile, stored.ReportDataType);
            Assert.True(_dao.UnpackZeni(ProcCodeListGuid, report.Id, out byte[] html));
            Assert.Contains("Prophy RM174", Encoding.UTF8.GetString(html));
        }

        [Fact]
        public async Task PreviewShowsTheReportOnlyToUsersWithTheRight()
        {
            var report = await Generate();

            Assert.Contains("Prophy RM174", Assert.IsType<string>(_viewModel.Preview_LoadData(report)));
            Environment.SetEnvironmentVariable("RALLATO_DENIED_RIGHTS", ((int)EPermission.PrintDisplayReports).ToString());
            try { Assert.IsType<Bitmap>(_viewModel.Preview_LoadData(report)); }
            finally { Environment.SetEnvironmentVariable("RALLATO_DENIED_RIGHTS", null); }
        }

        [Fact]
        public async Task SelectedReportIsPrintedOnTheDefaultPrinter()
        {
            var report = await Generate();
            int jobs = PrintJobCount();
            _viewModel.SelectedReports = new List<IEnhancedReport> { report };

            _viewModel.PrintCommand.Execute(null);

            for (int i = 0; i < 100 && PrintJobCount() == jobs && _messages.Texts.Count == 0; i++) Thread.Sleep(200);
            Assert.Empty(_messages.Texts);
            Assert.Equal(jobs + 1, PrintJobCount());
        }

        [Fact]
        public async Task SelectedReportIsExportedAsPdfAfterTheWarning()
        {
            var report = await Generate();
            _dao.ExportFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
            _viewModel.SelectedReports = new List<IEnhancedReport> { report };
            try
            {
                _messages.Answer = DialogResult.No;
                _viewModel.ExportCommand.Execute(null);
                Assert.False(File.Exists(_dao.ExportFileName));

                _messages.Answer = DialogResult.Yes;
                _viewModel.ExportCommand.Execute(null);
                var pdf = Encoding.ASCII.GetString(File.ReadAllBytes(_dao.ExportFileName));
                Assert.StartsWith("%PDF", pdf);
                Assert.Contains("Prophy RM174", pdf);
            }
            finally
            {
                File.Delete(_dao.ExportFileName);
            }
        }

        [Fact]
        public async Task SelectedReportIsRegeneratedThenDeleted()
        {
            var report = await Generate();
            var zeni = new Rallato.POAssist.Zeni.Reports.ReportZENIManager(ProcCodeListGuid).GetZeniFileName(report.Id);
            var updates = 0;
            _viewModel.PropertyChanged += (s, e) => { if (e.PropertyName == "ReportUpdated") updates++; };
            _viewModel.SelectedReports = new List<IEnhancedReport> { report };

            File.Delete(zeni);
            _viewModel.RegenerateCommand.Execute(null);
            for (int i = 0; i < 150 && updates < 2; i++) Thread.Sleep(200);
            Assert.Equal(EEnhancedReportStatus.Generated, _dao.GetReports(true).Single(r => r.Id == report.Id).Status);
            Assert.True(File.Exists(zeni));

            _messages.Answer = DialogResult.Yes;
            _viewModel.DeleteCommand.Execute(null);
            Assert.DoesNotContain(_dao.GetReports(true), r => r.Id == report.Id);
            Assert.False(File.Exists(zeni));

            _viewModel.SelectedReports = new List<IEnhancedReport>();
            _viewModel.DeleteCommand.Execute(null);
            Assert.Equal("No reports are selected", _messages.Texts.Last());
        }

        [Fact]
        public async Task ClosingStillAsksWhileAnotherReportIsBeingGenerated()
        {
            var record = _viewModel.GetReportTemplates().Single(t => t.GUID == ProcCodeListGuid);
            var held = new HeldTemplate(_dao.GetReportTemplateInstance(record));
            var settings = Encoding.ASCII.GetBytes(new ProcCodeListSettings { FromCode = Code, ToCode = Code }.Serialize());
            var slow = _viewModel.CreateNewReportRecord(held, new ReportData { Description = Description, Settings = settings });
            try
            {
                await Generate();   // a second report, finished while the first is still being generated
                _messages.Answer = DialogResult.No;
                _viewModel.ProcessCloseViewCommand.Execute(null);
            }
            finally
            {
                held.Gate.Set();
                await slow;
            }

            Assert.Contains(_messages.Texts, t => t.StartsWith("There are one or more reports that are currently being generated."));
        }

        /// <summary>The template, whose generation waits until the gate is opened.</summary>
        private class HeldTemplate : IRegisteredReportTemplate
        {
            private readonly IRegisteredReportTemplate _template;
            public ManualResetEventSlim Gate { get; } = new ManualResetEventSlim();
            public HeldTemplate(IRegisteredReportTemplate template) { _template = template; }
            public bool GenerateReportFromSettings(byte[] settings, out ERegisteredReportDataType type, out object data)
            {
                Gate.Wait();
                return _template.GenerateReportFromSettings(settings, out type, out data);
            }
            public object Glyph => _template.Glyph;
            public IEnumerable<string> Tags => _template.Tags;
            public string Category => _template.Category;
            public decimal Version => _template.Version;
            public EPermission ESecurityPermission => _template.ESecurityPermission;
            public string Title => _template.Title;
            public string GUID => _template.GUID;
        }

        private async Task<IEnhancedReport> Generate()
        {
            var record = _viewModel.GetReportTemplates().Single(t => t.GUID == ProcCodeListGuid);
            // As the template's settings window hands its settings on.
            var settings = Encoding.ASCII.GetBytes(new ProcCodeListSettings { FromCode = Code, ToCode = Code }.Serialize());
            var template = _dao.GetReportTemplateInstance(record);
            return await _viewModel.CreateNewReportRecord(template, new ReportData { Description = Description, Settings = settings });
        }

        private static int PrintJobCount()
        {
            var lpstat = Process.Start(new ProcessStartInfo("lpstat", "-W all -o") { UseShellExecute = false, RedirectStandardOutput = true });
            var lines = lpstat.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
            lpstat.WaitForExit();
            return lines;
        }

        private void Clean()
        {
            Sql("DELETE FROM admin.partnercomp WHERE guid = ? AND machinename = ?", ProcCodeListGuid, Environment.MachineName);
            Sql("DELETE FROM admin.proccode WHERE proccodeid = 990175");
        }

        private void Sql(string text, params object[] values) =>
            _connection.ExecuteSQLNonQuery(text, values.Select((v, i) => new SPParamTuple("@p" + i, v)).ToArray());

        private class Messages : IMessageProvider
        {
            public DialogResult Answer { get; set; } = DialogResult.Yes;
            public List<string> Texts { get; } = new List<string>();

            public DialogResult Show(MessageDetails details)
            {
                Texts.Add(details.Text);
                return Answer;
            }
        }
    }
}
