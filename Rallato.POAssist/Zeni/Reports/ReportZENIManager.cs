using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Text;
using Rallato.Common.Reports;

namespace Rallato.POAssist.Zeni.Reports
{
    /// <summary>
    /// Keeps the generated data of the batched reports of one report source (its GUID) as packed
    /// (gzip) files, one per report id, under the report data folder (app setting
    /// "ReportZeniFolder", else Rallato/Reports under the local application data folder).
    /// </summary>
    public class ReportZENIManager
    {
        private readonly string _folder;

        public ReportZENIManager(string sourceGuid)
        {
            var root = ConfigurationManager.AppSettings["ReportZeniFolder"];
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Rallato", "Reports");
            }
            _folder = Path.Combine(root, sourceGuid);
        }

        public string GetZeniFileName(int reportId)
        {
            return Path.Combine(_folder, reportId + ".zeni");
        }

        /// <summary>
        /// Packs the report's data: bytes as they are, a file's content for the file types, other
        /// text as UTF-8. Returns false when there is nothing to pack or the write fails.
        /// </summary>
        public bool CreateZeniFile(int reportId, object data, ERegisteredReportDataType dataType)
        {
            byte[] bytes;
            if (data is byte[] raw)
            {
                bytes = raw;
            }
            else if (data is string text)
            {
                bytes = dataType != dataType.MapToFileDataType() || !File.Exists(text) ? Encoding.UTF8.GetBytes(text) : File.ReadAllBytes(text);
            }
            else
            {
                return false;
            }

            try
            {
                Directory.CreateDirectory(_folder);
                using (var file = File.Create(GetZeniFileName(reportId)))
                using (var zip = new GZipStream(file, CompressionMode.Compress))
                {
                    zip.Write(bytes, 0, bytes.Length);
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the report's packed file; true when none is left.
        /// </summary>
        public bool Delete(int reportId)
        {
            var name = GetZeniFileName(reportId);
            if (File.Exists(name))
            {
                File.Delete(name);
            }
            return !File.Exists(name);
        }

        /// <summary>
        /// Unpacks the report's data into fileName; false when the report has no packed file.
        /// </summary>
        public bool UnpackToFile(int reportId, string fileName)
        {
            if (!UnpackToStream(reportId, out var bytes))
            {
                return false;
            }
            File.WriteAllBytes(fileName, bytes);
            return true;
        }

        /// <summary>
        /// Unpacks the report's data as bytes; false (and null) when the report has no packed file.
        /// </summary>
        public bool UnpackToStream(int reportId, out byte[] stream)
        {
            stream = null;
            var name = GetZeniFileName(reportId);
            if (!File.Exists(name))
            {
                return false;
            }
            using (var file = File.OpenRead(name))
            using (var zip = new GZipStream(file, CompressionMode.Decompress))
            using (var memory = new MemoryStream())
            {
                zip.CopyTo(memory);
                stream = memory.ToArray();
            }
            return true;
        }
    }
}
