/*
 * Serves folder information to remote clients: it measures the database and common folders on
 * background workers and pushes running and final sizes to each subscribed callback channel, and
 * it maps the common folder to a UNC path through the local share list. A client must Subscribe
 * during a service call before a size job runs to receive its events. The subscriber list is
 * static, so all instances broadcast to the same clients.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Rallato.AdminCore.Interface;
using System.Management;
using System.Globalization;
using System.Net;

namespace Rallato.AdminCore
{
    class ServerFolders : IGetServerFolderInfo
    {
        //////////////////////////////////////////////
        //
        //  DB Folder size
        //
        //////////////////////////////////////////////

        public void StartGetDbSize(string DbName)
        {
            // Only starting the worker is guarded here; failures during the walk are handled in
            // the DoWork handler, and no completion handler is attached, so results reach clients
            // only through the subscriber callbacks.
            try
            {
                BackgroundWorker dbSizeWorker = new BackgroundWorker();
                dbSizeWorker.DoWork += new DoWorkEventHandler(DbSizeWorker_doWork);
                dbSizeWorker.RunWorkerAsync(DbName);
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("Exception in StartGetDbSize: " + ex.Message);
            }
        }

        void DbSizeWorker_doWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The database name arrives through RunWorkerAsync as e.Argument; the as-cast
                // yields null if anything other than a string was passed.
                DirectorySize dirSize = new DirectorySize(RallatoRegistry.DbPath(e.Argument as String));
                dirSize.ProgressUpdate += new DirectorySize.DirSizeProgressEventHandler(DbSize_ProgressUpdate);
                long size = dirSize.GetSize();
                // Sent with Finished set, right after GetSize's last progress event carrying the
                // same total; if anything above throws, clients get no Finished event.
                UpdateFolderSizeProgress(size, PelneroFolderType.DatabasePath, true);
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("Exception in dbSizeWorker_doWork: " + ex.Message);
            }
        }

        private void DbSize_ProgressUpdate(object sender, long CurrentDirSize)
        {
            // Relays each running total with Finished false, so clients see the size grow file by
            // file.
            UpdateFolderSizeProgress(CurrentDirSize, PelneroFolderType.DatabasePath, false);
        }

        //////////////////////////////////////////////
        //
        //  COMMON Folder Size
        //
        //////////////////////////////////////////////

        public void StartGetCommonSize()
        {
            try
            {
                BackgroundWorker commonSizeWorker = new BackgroundWorker();
                commonSizeWorker.DoWork += new DoWorkEventHandler(CommonSizeWorker_DoWork);
                // No argument is passed, since the handler reads the common folder path itself.
                commonSizeWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("Exception in StartGetCommonSize: " + ex.Message);
            }
        }

        private void CommonSizeWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                DirectorySize dirSize = new DirectorySize(RallatoRegistry.CommonPath);
                dirSize.ProgressUpdate += new DirectorySize.DirSizeProgressEventHandler(CommonSize_ProgressUpdate);
                long size = dirSize.GetSize();
                UpdateFolderSizeProgress(size, PelneroFolderType.CommonPath, true);
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("Exception in CommonSizeWorker_DoWork: " + ex.Message);
            }
        }

        private void CommonSize_ProgressUpdate(object sender, long CurrentDirSize)
        {
            UpdateFolderSizeProgress(CurrentDirSize, PelneroFolderType.CommonPath, false);
        }

        //////////////////////////////////////////////
        //
        //  Still part of IGetServerFolderInfo
        //
        //////////////////////////////////////////////

        public string GetCommonPathUNC()
        {
            return ConvertLocalFolderPathToUNCPath(RallatoRegistry.CommonPath);
        }

        public string GetLettersPathUNC()
        {
            // Appends the DOC subfolder to the common folder's UNC path, including when that
            // conversion returns an empty string because no share was found.
            return ConvertLocalFolderPathToUNCPath(RallatoRegistry.CommonPath) + @"\DOC";
        }

        //////////////////////////////////////////////
        //
        //  Subscribe and Unsubscribe events
        //
        //////////////////////////////////////////////
        private static readonly List<IFolderSizeCallback> subscribers = new List<IFolderSizeCallback>();

        public bool Subscribe()
        {
            try
            {
                // OperationContext.Current exists only inside a service operation; outside one it
                // is null, which lands in the catch and returns false.
                IFolderSizeCallback folderSizecallback = OperationContext.Current.GetCallbackChannel<IFolderSizeCallback>();
                lock (subscribers)
                {
                    // A client that subscribes twice is stored once.
                    if (!subscribers.Contains(folderSizecallback))
                    {
                        subscribers.Add(folderSizecallback);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("Exception in Subscribe: " + ex.Message);
                return false;
            }
        }

        public bool Unsubscribe()
        {
            try
            {
                IFolderSizeCallback folderSizecallback = OperationContext.Current.GetCallbackChannel<IFolderSizeCallback>();
                lock (subscribers)
                {
                    // Removing a channel that was never subscribed is not an error and still
                    // returns true.
                    if (subscribers.Contains(folderSizecallback))
                    {
                        subscribers.Remove(folderSizecallback);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("Exception in Unsubscribe: " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Builds one event and sends it to each subscriber whose channel is open, dropping those
        /// that are not; it runs on worker threads, so every access to the shared list takes the
        /// lock.
        /// </summary>
        private void UpdateFolderSizeProgress(long CurrentSize, PelneroFolderType fsType, bool bDone)
        {
            try
            {
                FolderSizeProgressEventArgs args = new FolderSizeProgressEventArgs();
                args.FsType = fsType;
                args.CurrentSize = CurrentSize;
                args.Finished = bDone;

                // the ForEach below iterates all the subscribers and allows the callback to be invoked in each one.
                // list.Foreach uses the Action<T> defined here:  http://msdn.microsoft.com/en-us/library/bwabdf9z.aspx
                List<IFolderSizeCallback> snapshot;
                lock (subscribers)
                {
                    // Copying under the lock lets the loop below call slow clients and remove
                    // closed channels without holding the lock or disturbing the enumeration.
                    snapshot = subscribers.ToList();
                }
                snapshot.ForEach(delegate(IFolderSizeCallback callback)
                {
                    // if the callback is still open, send the callback
                    if (((ICommunicationObject)callback).State == CommunicationState.Opened)
                    {
                        // A throwing callback is logged and the remaining subscribers still get
                        // this update.
                        try
                        {
                            callback.OnFolderSizeProgressEvent(args);
                        }
                        catch (Exception cbEx)
                        {
                            EventLogger.WriteToLog("Exception in UpdateFolderSizeProgress callback: " + cbEx.Message);
                        }
                    }
                    // drop the closed callback so it doesn't keep trying to send events after its closed
                    else
                    {
                        lock (subscribers)
                        {
                            // Removes from the shared list, not the snapshot, so the rest of this
                            // broadcast still runs over the copy.
                            subscribers.Remove(callback);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("Exception in UpdateFolderSizeProgress: " + ex.Message);
            }
        }

        /// <summary>
        /// Lists every share on the local machine through WMI Win32_Share and picks one whose Path
        /// equals pathStr, ignoring case; a share named DTXCOMMON is returned at once, otherwise
        /// the last matching share wins, and null means no match or a WMI error.
        /// </summary>
        private ManagementObject GetMgmtObjforShare(string pathStr)
        {
            ManagementObject mngObj = null;
            try
            {
                ManagementPath path = new System.Management.ManagementPath();
                path.Server = "localhost";
                path.NamespacePath = @"root\cimv2";
                ConnectionOptions conn = new ConnectionOptions();
                ManagementScope manageScope = new System.Management.ManagementScope(path, conn);
                path.RelativePath = "Win32_Share";
                ManagementClass managementClass = null;

                using (managementClass = new ManagementClass(manageScope, path, null))
                {
                    var list = managementClass.GetInstances().OfType<ManagementObject>();
                    foreach (ManagementObject curObj in list)
                    {
                        // A share whose Path is null makes ToString throw here, and the catch
                        // below turns that into null for the whole lookup.
                        if (string.Compare(curObj["Path"].ToString(), pathStr, true, CultureInfo.InvariantCulture) == 0)
                        {
                            if (string.Compare(curObj["Name"].ToString(), "DTXCOMMON", true, CultureInfo.InvariantCulture) == 0)
                                return curObj;
                            else
                                mngObj = curObj;
                        }
                    }
                    return mngObj;
                }
            }
            catch (Exception ex)
            {
                EventLogger.WriteToLog("Exception in GetShareNames: " + ex.Message);
            }
            return null;
        }

        private string RemoveTrailingSlash(string path)
        {
            // Paths of three characters or fewer keep their slash, so a drive root stays C:\
            // rather than C:, while D:\Data\ becomes D:\Data.
            if (path.Length <= 3)
                return path;
            if (path.EndsWith(@"\"))
                return path.Substring(0, path.Length - 1);
            return path;
        }

        /// <summary>
        /// Rebuilds a local folder as \\host\share, e.g. D:\Data\Common\ shared as DTXCOMMON on
        /// host SRV1 gives \\SRV1\DTXCOMMON; with no such share the result is an empty string.
        /// </summary>
        private string ConvertLocalFolderPathToUNCPath(string localFolderName)
        {
            string uncPath = string.Empty;

            if (localFolderName.StartsWith(@"\\")) // already a UNC path
                return localFolderName;

            // The match is on the exact folder path, so a folder nested inside a shared parent
            // finds no share.
            ManagementObject obj = GetMgmtObjforShare(RemoveTrailingSlash(localFolderName));

            if (obj != null)
            {
                uncPath = @"\\" + Dns.GetHostName() + @"\" + obj["name"].ToString();
            }
            return uncPath;
        }
    }
}
