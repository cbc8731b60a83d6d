/*
 * Gathers the .log files found directly in a set of folders. It also offers three fixed folders to
 * search: the Logs folder beside the executable, and an exports folder plus its Logs subfolder
 * under the common path. These paths are computed once, when the type is first used, from the
 * update manager proxy. Missing folders and lookup errors are logged and skipped rather than
 * thrown.
 */
using System.Collections.Generic;
using System.IO;
using Rallato.Updater.Core.Proxy;
using UpdateManager.Core.Logging;

namespace UpdateManager.Shell.Utils
{
    class LogsFinderInitializer
    {
        /// <summary>
        /// logs beside the executable
        /// </summary>
        public static readonly string ExeLogs = Path.Combine(CoreUpdateManagerProxy.Inst.InfoObj.GetEXEPath(), "Logs");
        /// <summary>
        /// exports folder in common doc
        /// </summary>
        public static readonly string CommonDocExports = Path.Combine(CoreUpdateManagerProxy.Inst.InfoObj.GetCommonPath(), "Doc", "Exports");
        /// <summary>
        /// logs from common doc
        /// </summary>
        public static readonly string CommonDocExportsLogs = Path.Combine(CommonDocExports, "Logs");

        /// <summary>
        /// Results keep the order of the folders passed in, so files from the first folder come
        /// first. A folder that yields null adds nothing, and an empty argument list returns an
        /// empty list.
        /// </summary>
        public List<FileInfo> GetLogsInFolders(params string[] folders)
        {
            var outPut = new List<FileInfo>();

            foreach (var folder in folders)
            {
                var fileInfoList = GetLogsFromFolder(folder);
                if (fileInfoList != null)
                {
                    outPut.AddRange(fileInfoList);
                }
            }

            return outPut;
        }

        private IEnumerable<FileInfo> GetLogsFromFolder(string folderName)
        {
            try
            {
                var directoryInfo = new DirectoryInfo(folderName);
                if (directoryInfo.Exists)
                {
                    // Only the folder itself is searched, not its subfolders.
                    return directoryInfo.GetFiles("*.log");
                }
            }
            catch (System.Exception e)
            {
                // After an error, execution falls through, so the trace entry below is also
                // written and null is returned.
                LogExt.ErrorLog(this, e.Message);
            }

            LogExt.TraceLog(this, folderName + " - Folder dose not exists");
            return null;
        }
    }
}
