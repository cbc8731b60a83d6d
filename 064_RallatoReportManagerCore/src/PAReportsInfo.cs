/*
 * Finds report files ending in .dr1 in a Reports folder beneath the user settings directory named
 * by a registry option. Directory checks and file listing go through an injected
 * IDirectoryService. The folder path is resolved on first use and then cached. Callers can list
 * every matching file, or only those whose last-modified day falls in a date range, and the
 * GetIsAnyPAReports methods put the existence check in front of those lists.
 */
using Rallato.Common;
using Rallato.Common.Data;
using Rallato.Common.Helpers;
using Rallato.POAssist.Zeni.Reports;
using Brivino.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.ReportManager.Core
{
    public class PAReportsInfo
    {
        private readonly IOptionsProviderService _regOptionsProvider;
        private readonly IDirectoryService _directoryService;

        private string _filesPath;

        public PAReportsInfo() : this(OptionsProvider.Registry, new DirectoryService())
        { }

        public PAReportsInfo(IOptionsProviderService regOptionsProvider, IDirectoryService directoryService)
        {
            _regOptionsProvider = regOptionsProvider;
            _directoryService = directoryService;
        }

        public string FilesPath
        {
            get
            {
                // The path is resolved once and kept for the life of the object, so later changes
                // to the option are not seen. If the option is missing, the empty default makes
                // the path just the relative folder Reports.
                if (_filesPath == null)
                {
                    var poassistPath = _regOptionsProvider.GetOptionValue(OptionKey.POAssist_UserSettingsDir, string.Empty);
                    _filesPath = System.IO.Path.Combine(poassistPath, "Reports");
                }

                return _filesPath;
            }
        }

        public string FileExtention
        {
            get
            {
                return ".dr1";
            }
        }

        public bool GetIsAnyPAReports()
        {
            // The && skips enumeration when the folder does not exist, and Any stops at the first
            // matching file.
            return GetIsPAReportDirectoryExists() && EnumeratePAReportsFiles().Any();
        }

        public bool GetIsAnyPAReports(DateTime start, DateTime end)
        {
            return GetIsPAReportDirectoryExists() && EnumeratePAReportsFiles(start, end).Any();
        }

        public bool GetIsPAReportDirectoryExists()
        {
            return _directoryService.Exists(FilesPath);
        }

        public IEnumerable<string> EnumeratePAReportsFiles()
        {
            // The extra check keeps only names whose extension is exactly .dr1 in any case, so a
            // name such as report.dr1x is dropped even if the pattern matched it.
            return _directoryService.EnumerateFiles(FilesPath, "*" + FileExtention)
                .Where(f => StringHelpers.EqualsOrdinalIgnoreCase(System.IO.Path.GetExtension(f), FileExtention));
        }

        public IEnumerable<string> EnumeratePAReportsFiles(DateTime start, DateTime end)
        {
            // Only the day of the modified time is compared, and both bounds are inclusive. A file
            // changed at 18:00 on day D counts as D 00:00, so it passes a start of D 00:00 but not
            // a start of D 09:00.
            return EnumeratePAReportsFiles()
                .Select(fileName => new { Name = fileName, Date = _directoryService.GetLastModifiedTime(fileName).Date })
                .Where(file => file.Date >= start && file.Date <= end)
                .Select(f => f.Name);
        }
    }
}
