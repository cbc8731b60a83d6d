/*
 * Connects to the snapshot service over a WCF duplex net.tcp channel and tags every request with
 * one semicolon-separated ClientID string built from InstallationInfo. The object is its own
 * callback instance, so the server's progress, file-done and error calls come in through the
 * ISnapshotCallback methods and are raised again as events. Create and restore lengthen the
 * operation timeout and sit between Subscribe and Unsubscribe. The class also turns the server's
 * snapshot list into ListView rows and has a static query for the server's free disk space over a
 * separate proxy.
 */
using Rallato.Snapshot.Classes;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rallato.Snapshot
{
    internal class ClientToServerRequests : ISnapshotCallback
    {
        public event SnapshotFileDoneEventHandler FileDone;
        public event SnapshotPercentUpdateEventHandler PercentUpdate;
        public event SnapshotErrorEventHandler ErrorUpdate;

        private readonly string ClientID = string.Empty;
        private readonly ISnapshot SnapshotProxy;

        public ClientToServerRequests(InstallationInfo sysInfo)
        {
            var fType = GetFunctionType(sysInfo);
            var imagesOption = sysInfo.ExcludeImages ? "excludeimages" : "includeimages";
            var docsOption = sysInfo.ExcludeDocs ? "excludedocs" : "includedocs";
            var modeOption = sysInfo.Silent ? "silent" : "UI";
            // Takes the first element of the selected item's Tag array, which RequestServerSSList
            // fills with the snapshot's full path. Gives "" when no item is selected or that
            // element is null. A Tag that is not a string array makes the indexing throw.
            var ssSelection = (sysInfo.Selecteditem == null ? new string[] { null } : sysInfo.Selecteditem.Tag as string[])[0] ?? "";
            // Eight fields in a fixed order. For example, workstation WS1, silent, create, images
            // excluded, reason R, reason code PRE, no selection and docs included give
            // "WS1;silent;create;excludeimages;R;PRE;;includedocs".
            ClientID = sysInfo.ClientWkstnName + ";" + modeOption + ";" + fType + ";" + imagesOption + ";" + sysInfo.Reason + ";" + sysInfo.SilentReasonRec + ";" + ssSelection + ";" + docsOption;

            string strServerIp = Rallato.Shared.Nondb.RegFuncs.GetServerIpAddress();
            // These byte limits cap the size of any reply, the snapshot list included.
            var binding = new System.ServiceModel.NetTcpBinding { MaxReceivedMessageSize = 500000, MaxBufferSize = 500000, MaxBufferPoolSize = 500000 };
            binding.Security.Transport.ClientCredentialType = System.ServiceModel.TcpClientCredentialType.Windows;
            binding.Security.Mode = System.ServiceModel.SecurityMode.None;
            var address = new System.ServiceModel.EndpointAddress($"net.tcp://{strServerIp}:{6602}/{"SnapshotFunctions"}");
            // Passing this as the callback instance sends the server's callbacks to the
            // ISnapshotCallback members below.
            var channel = new System.ServiceModel.DuplexChannelFactory<ISnapshot>(this, binding, address);
            SnapshotProxy = channel.CreateChannel();
        }

        private static string GetFunctionType(InstallationInfo sysInfo)
        {
            string fType;
            // The checks run in this order: Ebackup wins over Create, and Create wins over
            // RESTORE. Anything else falls back to "delete", which is the type delete requests
            // depend on.
            if (sysInfo.Ebackup)
                fType = "ebackup";
            else if (sysInfo.Create)
                fType = "create";
            else if (sysInfo.ExecuteType == DSFtype.RESTORE)
                fType = "restore";
            else
                fType = "delete";
            return fType;
        }

        protected virtual void OnFileDone(string fileName)
        {
            FileDone?.Invoke(this, fileName);
        }

        protected virtual void OnPercentUpdate(int percent)
        {
            PercentUpdate?.Invoke(this, percent);
        }

        protected virtual void OnError(string error)
        {
            ErrorUpdate?.Invoke(this, error);
        }

        public bool IsServerAwake()
        {
            return SnapshotProxy.IsServerAwake(ClientID);
        }

        public List<ListViewItem> RequestServerSSList(List<ListViewItem> listOfListViewItems)
        {
            SnapshotListData response = null;
            var dtFormats = new DateTimeFormats();
            // Any exception from the service returns an empty list, not the caller's list.
            try { response = SnapshotProxy.RequestSnapshotList(ClientID); }
            catch {
                return new List<ListViewItem>();
            }

            // When returnValue is false, the caller's list comes back unchanged. When it is true,
            // a new list replaces it.
            if (response.returnValue)
            {
                listOfListViewItems = new List<ListViewItem>();
                if (response.Snapshots != null)
                    foreach (var item in response.Snapshots)
                    {
                        // The Tag layout is 0 full path, 1 common path, 2 empty, 3 workstation, 4
                        // raw date and 5 the date converted to YYYYMMDD. The visible columns are
                        // set separately below.
                        var stringList = new[] { "", "", "", "", "", "" };
                        var listViewItem = new ListViewItem(
                            new[] { item.ssDate, item.ssTime, item.DatabaseVersion, item.Reason, item.CreatedAsAES, item.sizeOnHD });
                        stringList[0] = item.DSFFullPath;
                        stringList[1] = item.CommonPath;
                        stringList[2] = string.Empty;
                        stringList[3] = item.Workstation;
                        stringList[4] = item.ssDate;
                        stringList[5] = dtFormats.Convert_regdateToYYYYMMDD(item.ssDate);
                        listViewItem.Tag = stringList;
                        listOfListViewItems.Add(listViewItem);
                    }
            }
            return listOfListViewItems;
        }

        public bool RequestDSFCreate()
        {
            var channel = (System.ServiceModel.IClientChannel)SnapshotProxy;
            // The call blocks until the server finishes, so the timeout is raised to six hours.
            // The cast works because WCF channel proxies implement IClientChannel.
            channel.OperationTimeout = new TimeSpan(6, 0, 0);
            // Subscribing before the call lets progress callbacks arrive while it runs. If the
            // call throws, Unsubscribe is not reached.
            SnapshotProxy.Subscribe();
            var response = SnapshotProxy.CreateSnapshot(ClientID);
            SnapshotProxy.Unsubscribe();
            return response;
        }

        public bool RequestDSFRestore()
        {
            var channel = (System.ServiceModel.IClientChannel)SnapshotProxy;
            channel.OperationTimeout = new TimeSpan(6, 0, 0);
            SnapshotProxy.Subscribe();
            var response = SnapshotProxy.RestoreSnapshot(ClientID);
            SnapshotProxy.Unsubscribe();
            return response;
        }

        public void RequestDSFDelete()
        {
            var channel = (System.ServiceModel.IClientChannel)SnapshotProxy;
            // Delete gets a two-minute timeout. Purge and backup keep whatever timeout the channel
            // already has.
            channel.OperationTimeout = new TimeSpan(0, 2, 0);
            SnapshotProxy.DeleteSnapshot(ClientID);
        }

        public void RequestDSFPurge()
        {
            SnapshotProxy.PurgeSnapshot(ClientID);
        }

        public void RequestBackupCopy()
        {
            SnapshotProxy.RequestBackup(ClientID);
        }

        #region ISnapshotCallback Members

        public void OnSnapshotProgressEvent(int percentDone)
        {
            OnPercentUpdate(percentDone);
        }

        public void OnSnapshotFileDoneEvent(string fileName)
        {
            OnFileDone(fileName);
        }

        public void OnSnapshotErrorEvent(string errorMsg)
        {
            OnError(errorMsg);
        }

        #endregion

        /// <summary>
        /// Writes SpaceAvailable onto the caller's info and queries a separate service on port
        /// 6604. On any exception it returns "Unknown", and CloseProxy is skipped.
        /// </summary>
        public static string GetFormattedServerHDSpace(ref InstallationInfo info)
        {
            string formattedSpaceAvailable;

            try
            {
                var admCoreProxy = new Rallato.Shared.Nondb.RallatoTCPProxy<Rallato.AdminCore.Interface.IGetServerHardDriveInfo>(info.ServerName, 6604, "ServerMachineHDInfo");
                admCoreProxy.CreateProxy();
                info.SpaceAvailable = admCoreProxy.Proxy.GetHDFreeSpace();
                formattedSpaceAvailable = info.FormatSpaceAvailable();
                admCoreProxy.CloseProxy();
            }
            catch
            {
                formattedSpaceAvailable = "Unknown";
            }

            return formattedSpaceAvailable;
        }
    }
}
