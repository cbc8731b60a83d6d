using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Rallato.Shared.Nondb;

namespace RptDailyHuddle
{
    /// <summary>
    /// Where the huddle's history copies are kept, as the Practice Advisor's history window (169)
    /// reads them: Reports\HuddleReports\Huddle{yyyyMMdd}\Huddle{yyyyMMddHHmm}.zip under the database folder.
    /// </summary>
    public static class HuddleUtilities
    {
        private const string HUDDLE = "Huddle";

        public static string HuddleReportFolder()
        {
            string folder = RegFuncs.GetDatabasePath() + "Reports\\" + HUDDLE + "Reports";
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>The day's folder, created when missing.</summary>
        public static string GetHuddleReportPath(DateTime huddleDate)
        {
            string folder = HuddleReportFolder() + "\\" + HUDDLE + huddleDate.ToString("yyyyMMdd");
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Zips the files into the day's folder, named by the time, and deletes them.</summary>
        public static void ZipHuddleFiles(List<string> files, DateTime huddleDate)
        {
            string zipName = GetHuddleReportPath(huddleDate) + "\\" + HUDDLE + huddleDate.ToString("yyyyMMddHHmm") + ".zip";
            using (ZipArchive zip = ZipFile.Open(zipName, File.Exists(zipName) ? ZipArchiveMode.Update : ZipArchiveMode.Create))
            {
                foreach (string file in files)
                {
                    zip.CreateEntryFromFile(file, Path.GetFileName(file));
                    File.Delete(file);
                }
            }
        }
    }
}
