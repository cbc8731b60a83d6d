using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Rallato.Snapshot.Classes;

namespace Rallato.Snapshot.Server
{
    /// <summary>
    /// The snapshot work done on the server machine for one client request. The client id is the
    /// request's options separated by semicolons: workstation;mode;function;images option;reason;
    /// reason record;selected snapshot file;docs option (MkDbCopy sends its own list, with
    /// "excludedocs" among them).
    /// The database folder (InstallationInfo.ServerDATAPath) is copied to the backup folder
    /// (DATAPathBACKUP); a snapshot is that copy, and the DOC folder unless documents are excluded,
    /// zipped into the DSF folder with a Snapshot.inf entry describing it.
    /// </summary>
    public class ServerFunctions
    {
        private const string INF_ENTRY = "Snapshot.inf";
        private const string DB_ENTRY = "DB/";
        private const string DOC_ENTRY = "DOC/";

        public event SnapshotFileDoneEventHandler FileDone;
        public event SnapshotPercentUpdateEventHandler PercentUpdate;
        public event SnapshotErrorEventHandler ErrorUpdate;

        public ServerFunctions(string clientId)
        {
            string[] options = (clientId ?? string.Empty).Split(';');
            Info = new InstallationInfo(false);
            Info.ClientWkstnName = Option(options, 0);
            Info.Silent = Option(options, 1) == "silent";
            Info.ExcludeImages = options.Contains("excludeimages");
            Info.ExcludeDocs = options.Contains("excludedocs");
            Info.Reason = Option(options, 4);
            Info.SilentReasonRec = Option(options, 5);
            SelectedSnapshot = Option(options, 6);
        }

        public InstallationInfo Info { get; private set; }

        /// <summary>The snapshot file the client selected (restore, delete).</summary>
        public string SelectedSnapshot { get; private set; }

        private static string Option(string[] options, int index)
        {
            return options.Length > index ? options[index] : string.Empty;
        }

        private void OnPercent(int percent)
        {
            PercentUpdate?.Invoke(this, percent);
        }

        private void OnFileDone(string fileName)
        {
            FileDone?.Invoke(this, fileName);
        }

        private void OnError(string error)
        {
            Info.LogMessage(error, true);
            ErrorUpdate?.Invoke(this, error);
        }

        /// <summary>
        /// Copies the database files to the backup folder with the database server stopped. A
        /// server that does not stop in time leaves the copy taken from the running server:
        /// TimeoutOccurred.
        /// </summary>
        public FunctionStatus MakeBackupCopy()
        {
            string source = Info.ServerDATAPath;
            if (string.IsNullOrWhiteSpace(source) || !Directory.Exists(source))
            {
                OnError("The database folder " + source + " does not exist.");
                return FunctionStatus.FAIL_FOLDER_NOTEXISTS;
            }

            string target = Info.DATAPathBACKUP;
            try
            {
                Directory.CreateDirectory(target);
            }
            catch (Exception ex)
            {
                OnError("The backup folder " + target + " could not be created: " + ex.Message);
                return FunctionStatus.FAIL_FOLDER_CANTCREATE;
            }

            FileInfo[] files = new DirectoryInfo(source).GetFiles();
            long needed = files.Sum(f => f.Length);
            long available = FreeSpace(target);
            if (available >= 0 && available < needed)
            {
                OnError(string.Format("The backup needs {0} bytes; {1} has {2} free.", needed, target, available));
                return FunctionStatus.FAIL_DRIVESPACE;
            }

            bool stopped = ACEserverControl.StopServer();
            if (!stopped)
            {
                OnError("The database server could not be stopped; the copy is taken from the running server.");
            }
            try
            {
                foreach (FileInfo old in new DirectoryInfo(target).GetFiles())
                {
                    old.Delete();
                }
                long copied = 0;
                foreach (FileInfo file in files)
                {
                    file.CopyTo(Path.Combine(target, file.Name), true);
                    copied += file.Length;
                    OnFileDone(file.Name);
                    OnPercent(needed == 0 ? 100 : (int)(copied * 100 / needed));
                }
            }
            catch (Exception ex)
            {
                OnError("The database files could not be copied: " + ex.Message);
                return FunctionStatus.FAIL_FILE_COPY;
            }
            finally
            {
                if (stopped)
                {
                    ACEserverControl.StartServer();
                }
            }

            Info.LogMessage("Backup copy of " + files.Length + " database files made in " + target, true);
            return stopped ? FunctionStatus.SUCCESS : FunctionStatus.TimeoutOccurred;
        }

        /// <summary>
        /// Puts the backup copy back in the database folder; c-tree's *.FCS files (its users and
        /// transaction logs) only when asked to.
        /// </summary>
        public FunctionStatus RestoreBackupCopy(bool includeFCSFile)
        {
            string source = Info.DATAPathBACKUP;
            if (!Directory.Exists(source))
            {
                OnError("The backup folder " + source + " does not exist.");
                return FunctionStatus.FAIL_FOLDER_NOTEXISTS;
            }
            FileInfo[] files = new DirectoryInfo(source).GetFiles()
                .Where(f => includeFCSFile || !f.Extension.Equals(".FCS", StringComparison.OrdinalIgnoreCase)).ToArray();

            bool stopped = ACEserverControl.StopServer();
            if (!stopped)
            {
                OnError("The database server could not be stopped; the files are restored under the running server.");
            }
            try
            {
                Directory.CreateDirectory(Info.ServerDATAPath);
                long total = files.Sum(f => f.Length), copied = 0;
                foreach (FileInfo file in files)
                {
                    file.CopyTo(Path.Combine(Info.ServerDATAPath, file.Name), true);
                    copied += file.Length;
                    OnFileDone(file.Name);
                    OnPercent(total == 0 ? 100 : (int)(copied * 100 / total));
                }
            }
            catch (Exception ex)
            {
                OnError("The backup copy could not be restored: " + ex.Message);
                return FunctionStatus.FAIL_FILE_COPY;
            }
            finally
            {
                if (stopped)
                {
                    ACEserverControl.StartServer();
                }
            }
            return FunctionStatus.SUCCESS;
        }

        /// <summary>
        /// Zips the backup copy (and the DOC folder unless documents are excluded) into a new
        /// DSF file.
        /// </summary>
        public DialogExitType CreateRallatoSnapFile()
        {
            var dtf = new DateTimeFormats();
            string fileName = Path.Combine(Info.DSFPath, Info.Product + dtf.DSFfilename + "." + Info.DSFExtension);
            try
            {
                Directory.CreateDirectory(Info.DSFPath);
                var entries = new List<KeyValuePair<string, FileInfo>>();
                entries.AddRange(new DirectoryInfo(Info.DATAPathBACKUP).GetFiles().Select(f => new KeyValuePair<string, FileInfo>(DB_ENTRY + f.Name, f)));
                if (!Info.ExcludeDocs && Directory.Exists(Info.DOCPath))
                {
                    // The DOC folder holds the snapshot log (DOC\Exports), which stays out.
                    string exports = Path.Combine(Info.DOCPath, "Exports");
                    var doc = new DirectoryInfo(Info.DOCPath);
                    entries.AddRange(doc.GetFiles("*", SearchOption.AllDirectories)
                        .Where(f => !f.FullName.StartsWith(new DirectoryInfo(exports).FullName, StringComparison.OrdinalIgnoreCase))
                        .Select(f => new KeyValuePair<string, FileInfo>(DOC_ENTRY + f.FullName.Substring(doc.FullName.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/'), f)));
                }

                long total = entries.Sum(e => e.Value.Length), done = 0;
                using (ZipArchive zip = ZipFile.Open(fileName, ZipArchiveMode.Create))
                {
                    var inf = new StringBuilder();
                    inf.AppendLine("Date=" + dtf.Regdate);
                    inf.AppendLine("Time=" + dtf.Disptime);
                    inf.AppendLine("DatabaseVersion=" + Info.RALLATODataVer);
                    inf.AppendLine("Reason=" + Info.Reason);
                    inf.AppendLine("ReasonRec=" + Info.SilentReasonRec);
                    inf.AppendLine("Workstation=" + Info.ClientWkstnName);
                    inf.AppendLine("CommonPath=" + Info.COMMONPath);
                    inf.AppendLine("ServerName=" + Info.ServerName);
                    inf.AppendLine("Documents=" + (Info.ExcludeDocs ? "no" : "yes"));
                    using (var writer = new StreamWriter(zip.CreateEntry(INF_ENTRY).Open()))
                    {
                        writer.Write(inf.ToString());
                    }
                    foreach (var entry in entries)
                    {
                        zip.CreateEntryFromFile(entry.Value.FullName, entry.Key);
                        done += entry.Value.Length;
                        OnFileDone(entry.Key);
                        OnPercent(total == 0 ? 100 : (int)(done * 100 / total));
                    }
                }
            }
            catch (Exception ex)
            {
                OnError("The snapshot " + fileName + " could not be made: " + ex.Message);
                try { File.Delete(fileName); } catch { }
                return DialogExitType.FAIL;
            }
            Info.LogMessage("Snapshot " + fileName + " created for " + Info.ClientWkstnName + ", reason " + Info.Reason, true);
            return DialogExitType.SUCCESS;
        }

        /// <summary>
        /// Puts the selected snapshot's database files (and its documents, unless excluded) back.
        /// </summary>
        public DialogExitType RestoreRallatoSnapFile()
        {
            if (string.IsNullOrEmpty(SelectedSnapshot))
            {
                // A silent restore names no file: the newest snapshot of its type (MEU, MEW, ...).
                SelectedSnapshot = NewestOfSameType().Select(f => f.FullName).FirstOrDefault() ?? string.Empty;
            }
            if (!File.Exists(SelectedSnapshot))
            {
                OnError("The snapshot " + SelectedSnapshot + " does not exist.");
                return DialogExitType.FAIL;
            }
            bool stopped = false;
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(SelectedSnapshot))
                {
                    if (zip.GetEntry(INF_ENTRY) == null)
                    {
                        OnError("The file " + SelectedSnapshot + " is no snapshot.");
                        return DialogExitType.FAIL;
                    }
                    var entries = zip.Entries.Where(e => e.FullName.StartsWith(DB_ENTRY) || (!Info.ExcludeDocs && e.FullName.StartsWith(DOC_ENTRY))).ToList();

                    stopped = ACEserverControl.StopServer();
                    if (!stopped)
                    {
                        OnError("The database server could not be stopped; the snapshot is restored under the running server.");
                    }
                    Directory.CreateDirectory(Info.ServerDATAPath);
                    foreach (FileInfo old in new DirectoryInfo(Info.ServerDATAPath).GetFiles())
                    {
                        old.Delete();
                    }
                    long total = entries.Sum(e => e.Length), done = 0;
                    foreach (ZipArchiveEntry entry in entries)
                    {
                        string target = entry.FullName.StartsWith(DB_ENTRY)
                            ? Path.Combine(Info.ServerDATAPath, entry.FullName.Substring(DB_ENTRY.Length))
                            : Path.Combine(Info.DOCPath, entry.FullName.Substring(DOC_ENTRY.Length));
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        entry.ExtractToFile(target, true);
                        done += entry.Length;
                        OnFileDone(entry.FullName);
                        OnPercent(total == 0 ? 100 : (int)(done * 100 / total));
                    }
                }
            }
            catch (Exception ex)
            {
                OnError("The snapshot " + SelectedSnapshot + " could not be restored: " + ex.Message);
                return DialogExitType.FAIL;
            }
            finally
            {
                if (stopped)
                {
                    ACEserverControl.StartServer();
                }
            }
            Info.LogMessage("Snapshot " + SelectedSnapshot + " restored for " + Info.ClientWkstnName, true);
            return DialogExitType.SUCCESS;
        }

        public DialogExitType DeleteRallatoSnapFile()
        {
            if (!File.Exists(SelectedSnapshot) || ReadInf(SelectedSnapshot) == null)
            {
                OnError("The snapshot " + SelectedSnapshot + " does not exist.");
                return DialogExitType.FAIL;
            }
            File.Delete(SelectedSnapshot);
            Info.LogMessage("Snapshot " + SelectedSnapshot + " deleted by " + Info.ClientWkstnName, true);
            return DialogExitType.SUCCESS;
        }

        /// <summary>
        /// Keeps only the newest snapshot of this request's type (its reason record, such as PRE
        /// or EBK); snapshots made by hand have none and are never purged.
        /// </summary>
        public void PurgeOlderSnapshotsOfSameType()
        {
            foreach (FileInfo old in NewestOfSameType().Skip(1))
            {
                old.Delete();
                Info.LogMessage("Older snapshot " + old.FullName + " purged", true);
            }
        }

        /// <summary>The snapshots of this request's reason record, newest first.</summary>
        private IEnumerable<FileInfo> NewestOfSameType()
        {
            if (string.IsNullOrWhiteSpace(Info.SilentReasonRec) || !Directory.Exists(Info.DSFPath))
            {
                return Enumerable.Empty<FileInfo>();
            }
            return SnapshotFiles()
                .Where(f => { var inf = ReadInf(f.FullName); return inf != null && Value(inf, "ReasonRec") == Info.SilentReasonRec; })
                .OrderByDescending(f => f.Name, StringComparer.Ordinal)
                .ToList();
        }

        public SnapshotInfo[] GetListOfSnapshotFiles()
        {
            var list = new List<SnapshotInfo>();
            if (!Directory.Exists(Info.DSFPath))
            {
                return list.ToArray();
            }
            foreach (FileInfo file in SnapshotFiles())
            {
                Dictionary<string, string> inf = ReadInf(file.FullName);
                if (inf == null)
                {
                    continue;
                }
                list.Add(new SnapshotInfo
                {
                    ssDate = Value(inf, "Date"),
                    ssTime = Value(inf, "Time"),
                    DatabaseVersion = Value(inf, "DatabaseVersion"),
                    Reason = Value(inf, "Reason"),
                    Workstation = Value(inf, "Workstation"),
                    CommonPath = Value(inf, "CommonPath"),
                    ServerName = Value(inf, "ServerName"),
                    sizeOnHD = (file.Length / 1024.0 / 1024.0).ToString("#,0.00' MB'"),
                    DSFFullPath = file.FullName,
                    CreatedAsAES = "No"
                });
            }
            return list.ToArray();
        }

        private IEnumerable<FileInfo> SnapshotFiles()
        {
            return new DirectoryInfo(Info.DSFPath).GetFiles("*." + Info.DSFExtension);
        }

        private static string Value(Dictionary<string, string> inf, string key)
        {
            string value;
            return inf.TryGetValue(key, out value) ? value : string.Empty;
        }

        /// <summary>The Snapshot.inf entry of a DSF file; null for a file that is no snapshot.</summary>
        private static Dictionary<string, string> ReadInf(string fileName)
        {
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(fileName))
                {
                    ZipArchiveEntry entry = zip.GetEntry(INF_ENTRY);
                    if (entry == null)
                    {
                        return null;
                    }
                    var values = new Dictionary<string, string>();
                    using (var reader = new StreamReader(entry.Open()))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0)
                            {
                                values[line.Substring(0, eq)] = line.Substring(eq + 1);
                            }
                        }
                    }
                    return values;
                }
            }
            catch (InvalidDataException)
            {
                return null;
            }
        }

        private static long FreeSpace(string folder)
        {
            try
            {
                return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(folder))).AvailableFreeSpace;
            }
            catch
            {
                return -1;
            }
        }
    }
}
