using System;
using System.IO;
using Brivino.Logging;
using Rallato.Common.Reports;
using Rallato.ReportManager.PAConversionTool;

namespace Rallato.ReportManager.Core
{
    /// <summary>
    /// Converts one PA history report file into a Report Manager report.
    /// </summary>
    public interface IPAConverter
    {
        /// <summary>
        /// Imports <paramref name="file"/>; <paramref name="onRead"/> receives the report's date and
        /// title once the file is read. Returns whether the report was stored.
        /// </summary>
        bool Convert(string file, Action<DateTime, string> onRead);
    }

    /// <summary>
    /// Finds the report template from the file's unique-name prefix (ReportGuidGetter) and stores
    /// the file's contents as the settings of a new report record through IReportDataManager.
    /// </summary>
    public class PAConverter : IPAConverter
    {
        private readonly IReportDataManager _reportDataManager;
        private readonly ReportGuidGetter _guidGetter = new ReportGuidGetter();
        private readonly ILog _log = Logging.MakeLogger(typeof(PAConverter));

        public PAConverter(IReportDataManager reportDataManager)
        {
            _reportDataManager = reportDataManager;
        }

        public bool Convert(string file, Action<DateTime, string> onRead)
        {
            try
            {
                string fileName = Path.GetFileName(file);
                string guid = _guidGetter.GetGUIDByFileName(fileName);
                // The title is the part of the name after the unique name, or the unique name itself.
                string name = Path.GetFileNameWithoutExtension(file);
                int cut = name.IndexOf('_');
                string title = cut >= 0 && cut < name.Length - 1 ? name.Substring(cut + 1) : name;
                onRead?.Invoke(File.GetLastWriteTime(file), title);

                var data = new ReportData { Settings = File.ReadAllBytes(file), Description = title };
                return _reportDataManager.Create(data, guid) != null;
            }
            catch (Exception ex)
            {
                _log.Error("PA history report " + file + " was not imported.", ex);
                return false;
            }
        }
    }
}
