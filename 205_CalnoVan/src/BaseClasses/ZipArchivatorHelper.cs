/*
 * Gathers the database file, Dtxdata.INF from the native library's common path and the newest
 * workstation settings XML for each machine into one folder, then zips that folder beside itself.
 * The folder and archive paths are fixed from GlobalData when the type initializes, so
 * CreateZipArchive must run before CopyZipArchive, and RemoveZipArchive deletes both afterward.
 * Errors while creating or removing are caught and shown in a message box, while CopyZipArchive
 * lets exceptions propagate.
 */
using Rallato.Shared.DswInfrastructure;
using Rallato.Shared.Nondb;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using CalnoVan.Model;

namespace CalnoVan.BaseClasses
{
    public class ZipArchivatorHelper
    {
        /// <summary>
        /// The folder is named after the conversion note text under the common folder; it is
        /// computed once, so later changes to GlobalData are not picked up.
        /// </summary>
        private static readonly string targetFolderName = Path.Combine(GlobalData.CommonFolder, GlobalData.ConversionNote.Notetext);

        private static string _archiveName;
        public static string ArchiveName
        {
            get
            {
                if (string.IsNullOrEmpty(_archiveName))
                {
                    _archiveName = $"{targetFolderName}.zip";
                }

                return _archiveName;
            }
        }

        [DllImport("Rallato32.DLL", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern int RALLATO_GetCurrentDbCommonPath(StringBuilder PathBuff, int iPathBuffSize);

        public static bool CreateZipArchive()
        {
            try
            {
                if (!Directory.Exists(targetFolderName))
                {
                    Directory.CreateDirectory(targetFolderName);
                }

                var dbFilePath = SQLiteHelper.DatabaseName;
                var dbFilePathBackupCopy = Path.Combine(targetFolderName, $"{GlobalData.ConversionNote.Notetext}.dsw");
                CopyFileIfExists(dbFilePath, dbFilePathBackupCopy);

                var DbConvertsFilesPath = new StringBuilder(255);
                // The native call fills a 255-character buffer with the database common path,
                // where Dtxdata.INF is looked up.
                RALLATO_GetCurrentDbCommonPath(DbConvertsFilesPath, 255);
                var rallatoDataFilePath = Path.Combine(DbConvertsFilesPath.ToString(), "Dtxdata.INF");
                var rallatoDataFilePathBackupCopy = Path.Combine(targetFolderName, "Dtxdata.INF");
                CopyFileIfExists(rallatoDataFilePath, rallatoDataFilePathBackupCopy);

                // CommonPath is joined by plain concatenation, so it must already end with a
                // separator for WCONF to land inside it.
                var workstationSettingsFolder = RegFuncs.GetAppSettingsString("General", "CommonPath", "") + "WCONF\\";
                if (Directory.Exists(workstationSettingsFolder))
                {
                    // Only the newest settings file per machine is copied, plus a newly written
                    // one for this machine if none was found.
                    var workstationSettingsFilesToArchive = GetRecentXmlSettingsFiles(Directory.GetFiles(workstationSettingsFolder, "*.xml"));
                    foreach (var workstationSettingsFileName in workstationSettingsFilesToArchive)
                    {
                        var filePath = Path.Combine(workstationSettingsFolder, workstationSettingsFileName);
                        var fileDestination = Path.Combine(targetFolderName, workstationSettingsFileName);
                        CopyFileIfExists(filePath, fileDestination);
                    }
                }

                // ZipFile.CreateFromDirectory throws if the destination file exists, so an older
                // archive is deleted first.
                if (File.Exists(ArchiveName))
                {
                    File.Delete(ArchiveName);
                }
                ZipFile.CreateFromDirectory(targetFolderName, ArchiveName);

                return true;
            }
            catch (Exception)
            {
                MessageBox.Show("There was a problem creating archive. Please try again.", "CalnoVan");
                return false;
            }
        }

        public static void RemoveZipArchive()
        {
            try
            {
                if (Directory.Exists(targetFolderName))
                {
                    Directory.Delete(targetFolderName, true);
                }
                if (File.Exists(ArchiveName))
                {
                    File.Delete(ArchiveName);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("There was a problem removing archive.", "CalnoVan");
            }
        }

        /// <summary>
        /// Overwrites the file at path with a copy of the archive; File.Copy throws if the archive
        /// has not been created.
        /// </summary>
        public static void CopyZipArchive(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            File.Copy(ArchiveName, path);
        }

        /// <summary>
        /// Deserializes every XML file and drops null results, then for each distinct machine name
        /// keeps the entry with the latest Modified value and rebuilds its file name as name plus
        /// Modified ticks, e.g. PC1 with ticks 500 gives PC1500.xml. A rebuilt name that matches no
        /// file on disk is later skipped by CopyFileIfExists.
        /// </summary>
        private static System.Collections.Generic.List<string> GetRecentXmlSettingsFiles(string[] allXmlFiles)
        {
            var result = new System.Collections.Generic.List<string>();

            var xmlWorkstations = new System.Collections.Generic.List<WorkstationModel>();
            allXmlFiles.ToList().ForEach(fileName =>
            {
                xmlWorkstations.Add(WorkstationModel.Deserialize(fileName));
            });
            xmlWorkstations.RemoveAll(x => x == null);

            var workstationNames = xmlWorkstations.Select(x => x.MachineName).Distinct().ToArray();
            foreach (var machineName in workstationNames)
            {
                var xmlWorkstation = xmlWorkstations.Where(w => w.MachineName.Equals(machineName, StringComparison.InvariantCultureIgnoreCase))
                    .OrderByDescending(w => w.Modified).First();

                result.Add($"{xmlWorkstation.MachineName}{xmlWorkstation.Modified.Ticks}.xml");
            }

            // When this machine has no settings entry, a new one is serialized and its expected
            // file name is added.
            if (!workstationNames.Contains(Environment.MachineName))
            {
                result.Add(CreateNewWorkstationSettings());
            }

            return result;
        }

        /// <summary>
        /// Builds the file name the same way as GetRecentXmlSettingsFiles, from the new model's
        /// MachineName and Modified ticks.
        /// </summary>
        private static string CreateNewWorkstationSettings()
        {
            var xmlWorkstation = new WorkstationModel();
            xmlWorkstation.Serialize();
            return $"{xmlWorkstation.MachineName}{xmlWorkstation.Modified.Ticks}.xml";
        }

        /// <summary>
        /// A missing source is skipped without error, and an existing target is overwritten.
        /// </summary>
        private static void CopyFileIfExists(string sourceFilePath, string targetFilePath)
        {
            if (File.Exists(sourceFilePath))
            {
                File.Copy(sourceFilePath, targetFilePath, true);
            }
        }
    }
}
