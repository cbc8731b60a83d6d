/*
 * Shows the machines that have written system information into the options table as a tree with
 * one server and its workstations, plus a detail panel for the selected machine. The constructor
 * and RetryCommand both flag loading and queue PopulateNetworkData, which reads and parses the
 * stored XML rows on a pool thread and hands the result to PopulateTreeView. That method picks the
 * server, builds the nodes, selects the server and announces it with a network message, or sets
 * IsDrawingError when no server row exists. Selecting a node fills the detail properties, and
 * property changes on the top-level node keep MachineStatus current.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Input;
using System.Xml.Serialization;
using RelayCommand = Rallato.Controls.WPF.MVVM.RelayCommand;
using Rallato.Updater.Core.Proxy;
using Rallato.InstallHelper.Classes.DataObjects;
using UpdateManager.Core.Communication;
using UpdateManager.Core.Communication.Envelopes;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Utils;
using UpdateManager.Shell.Controls;
using UpdateManager.Shell.ViewModel.BaseClasses;

namespace UpdateManager.Shell.ViewModel
{
    public class NetworkViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// The local machine's unique ID. It is compared case-insensitively with each row's
        /// ComputerId to mark the current computer, and it is sent with the server announcement.
        /// </summary>
        private readonly string _currentComputerId;

        /// <summary>
        /// Lock object for Item_PropertyChanged, so concurrent node notifications update
        /// MachineStatus one at a time.
        /// </summary>
        private readonly object _obj = new object();

        private bool _isDrawingError;

        private NetworkTreeNode _selectedTreeItem;

        public NetworkViewModel()
        {
            if (!IsDesignMode)
            {
                ShowLoading(true);
                MachineStatus = ConnectionStatus.Connecting;
                _currentComputerId = ComputerInformationHelper.GetUniqueID();
                ThreadPool.QueueUserWorkItem(s => PopulateNetworkData());
            }
        }

        private ICommand _retryCommand;

        public ICommand RetryCommand
        {
            get { return _retryCommand ?? (_retryCommand = new RelayCommand(RetryCommandExecute)); }
        }

        /// <summary>
        /// Repeats the constructor's start-up except for the computer ID, which is computed only
        /// once. Clearing IsDrawingError first drops the error state while the reload runs.
        /// </summary>
        private void RetryCommandExecute(object obj)
        {
            ShowLoading(true);
            IsDrawingError = false;
            MachineStatus = ConnectionStatus.Connecting;
            ThreadPool.QueueUserWorkItem(s => PopulateNetworkData());
        }

        public string ComputerName { get; set; }

        public string InstalledVersion { get; set; }

        public bool IsDrawingError
        {
            get { return _isDrawingError; }

            set
            {
                _isDrawingError = value;
                RaisePropertyChanged("IsDrawingError");
            }
        }

        public bool IsLoading { get; set; }

        public string LastModifiedTime { get; set; }

        public bool Is64BitOS { get; set; }

        public string Processor { get; set; }

        public string Ram { get; set; }

        public string NetworkSpeed { get; set; }

        public ConnectionStatus MachineStatus { get; set; }

        public string MachineType { get; set; }

        public string OperatingSystemName { get; set; }

        /// <summary>
        /// Read from the proxy on each get, and no change notification is raised for it.
        /// </summary>
        public string PhoneNumber
        {
            get { return CoreUpdateManagerProxy.Inst.Phone; }
        }

        public NetworkTreeNode SelectedTreeItem
        {
            get
            {
                return _selectedTreeItem;
            }

            set
            {
                // Details are refreshed before SelectedTreeItem itself is notified.
                _selectedTreeItem = value;

                UpdateDescriptionSection(_selectedTreeItem);

                RaisePropertyChanged("SelectedTreeItem");
            }
        }

        public ObservableCollection<NetworkTreeNode> TreeItems { get; set; } = new ObservableCollection<NetworkTreeNode>();

        /// <summary>
        /// The stored rows are read here and the tree is built inside a queued UI call, after which
        /// the loading flag is cleared.
        /// </summary>
        private void PopulateNetworkData()
        {
            LogExt.TraceLog(this, "Loading network viewer info. Start reading DB.");

            // Runs on the pool thread queued by the constructor or RetryCommandExecute, and only
            // the tree build is posted through BeginInvoke.
            var workStations = GetWorkstationsList();
            this.BeginInvoke(() =>
            {
                PopulateTreeView(workStations);
                ShowLoading(false);
            });

            LogExt.TraceLog(this, "Loading network viewer info finished.");
        }

        private List<ComputerInfo> GetWorkstationsList()
        {
            var result = new List<ComputerInfo>();
            List<KeyValuePair<DateTime, string>> systemReqInfoFromOptionsTable;
            // Each entry pairs a row's timestamp with its system-information XML. Rows that fail
            // to parse are dropped rather than stopping the list.
            CoreUpdateManagerProxy.Inst.InfoObj.IocContainer.ResolveDbAccessHelper().ReadSysReqInfoFromOptionsTable(out systemReqInfoFromOptionsTable);
            foreach (var wsInfo in systemReqInfoFromOptionsTable)
            {
                ComputerInfo computerInfo;
                if (ParseSystemInfoXml(wsInfo, out computerInfo))
                {
                    result.Add(computerInfo);
                }
            }

            return result;
        }

        private SystemProperties FromXML(string xml)
        {
            try
            {
                var xmlSerializer = new XmlSerializer(typeof(SystemProperties));

                using (var reader = new StringReader(xml.Trim()))
                {
                    return (SystemProperties)xmlSerializer.Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                // A malformed or empty XML string yields a default SystemProperties. The row then
                // survives only if ParseSystemInfoXml can read its nested members without
                // throwing.
                LogExt.ErrorLog(this, ex);
                return new SystemProperties();
            }
        }

        private bool ParseSystemInfoXml(KeyValuePair<DateTime, string> workstationInfo, out ComputerInfo info)
        {
            bool result = false;
            info = new ComputerInfo();
            try
            {
                info.LastUpdatedTime = workstationInfo.Key;

                SystemProperties sysProperties = FromXML(workstationInfo.Value);

                // ComputerId also takes the computer name, so IsCurrentComputer and
                // Item_PropertyChanged match nodes by that name.
                info.ComputerId = sysProperties.ComputerName;
                info.ComputerName = sysProperties.ComputerName;
                info.InstalledVersion = sysProperties.InstalledVersion;

                // Blank or whitespace versions display as "N/A".
                if (string.IsNullOrWhiteSpace(sysProperties.InstalledVersion))
                {
                    info.InstalledVersion = "N/A";
                }

                info.OperationSystem = sysProperties.OperationSystemInfo.Name;
                info.Processor = sysProperties.ProcessorInfo.Name;

                ulong totalSizeMB = sysProperties.OperationSystemInfo.VisibleMemorySize; //this is in KB
                string ramAsGb = ((totalSizeMB / 1024d) / 1024d).ToString("#,#.#0' GB'");
                string ramAsMb = (totalSizeMB / 1024d).ToString("#,#.#0' MB'");
                // 1,048,576 KB is 1 GB and is the switch point: 8,388,608 KB shows "8.00 GB",
                // while 524,288 KB shows "512.00 MB".
                info.Ram = totalSizeMB >= 1048576 ? ramAsGb : ramAsMb;

                long speedBPS = sysProperties.NetworkInfo.Speed; //this is in bps
                string netSpeedAsGbPS = ((speedBPS / 1000d) / 1000d / 1000d).ToString("#,#.#0' Gbps'");
                string netSpeedAsMbPS = ((speedBPS / 1000d) / 1000d).ToString("#,#.#0' Mbps'");
                // Uses decimal units on a bps value: 1,000,000,000 shows "1.00 Gbps" and
                // 100,000,000 shows "100.00 Mbps".
                info.NetworkSpeed = speedBPS >= 1000000000 ? netSpeedAsGbPS : netSpeedAsMbPS;

                info.StationType = sysProperties.GeneratedAsInstallType;
                info.Is64BitOS = sysProperties.Is64BitOperatingSystem;

                result = true;
            }
            catch (Exception ex)
            {
                // Any exception leaves result false, so the caller discards the partly filled
                // info.
                LogExt.ErrorLog(this, ex);
            }

            return result;
        }

        private void UpdateDescriptionSection(NetworkTreeNode selectedItem)
        {
            // Only nodes whose NodeObject is a ComputerInfo fill the panel, and any other node
            // leaves the previous details in place.
            var computerInfo = selectedItem.NodeObject as ComputerInfo;

            if (computerInfo != null)
            {
                selectedItem.IsSelected = true;
                ComputerName = computerInfo.ComputerName;
                MachineType = computerInfo.IsServer ? "Server" : "Workstation";
                MachineStatus = selectedItem.Status;
                InstalledVersion = computerInfo.InstalledVersion;
                NetworkSpeed = computerInfo.NetworkSpeed;
                Ram = computerInfo.Ram;
                Processor = computerInfo.Processor;

                if (computerInfo.Is64BitOS)
                {
                    OperatingSystemName = computerInfo.OperationSystem + " (64-bit)";
                }
                else
                {
                    OperatingSystemName = computerInfo.OperationSystem + " (32-bit)";
                }

                // The row's timestamp in the current culture's short date and short time formats,
                // joined by a space.
                LastModifiedTime = computerInfo.LastUpdatedTime.ToShortDateString() + " " +
                                   computerInfo.LastUpdatedTime.ToShortTimeString();

                // These are plain auto-properties, so each one is raised explicitly here after all
                // values are set.
                RaisePropertyChanged("ComputerName");
                RaisePropertyChanged("MachineType");
                RaisePropertyChanged("InstalledVersion");
                RaisePropertyChanged("LastModifiedTime");
                RaisePropertyChanged("OperatingSystemName");
                RaisePropertyChanged("MachineStatus");
                RaisePropertyChanged("NetworkSpeed");
                RaisePropertyChanged("Processor");
                RaisePropertyChanged("Ram");
            }
        }

        private void ShowLoading(bool isLoading)
        {
            this.BeginInvoke(() =>
            {
                IsLoading = isLoading;
                RaisePropertyChanged("IsLoading");
            });
        }

        private bool IsCurrentComputer(ComputerInfo node)
        {
            // Culture-invariant, case-insensitive equality.
            return string.Compare(_currentComputerId, node.ComputerId, StringComparison.InvariantCultureIgnoreCase) == 0;
        }

        private void PopulateTreeView(IReadOnlyCollection<ComputerInfo> nodes)
        {
            LogExt.TraceLog(this, "Start adding treeview nodes.");
            // Only the first server row is used. Any further server rows are also excluded from
            // the workstation list, so they never appear.
            var serverComputer = nodes.FirstOrDefault(x => x.IsServer);
            var workStations = nodes.Where(x => !x.IsServer).ToList();
            if (serverComputer != null)
            {
                LogExt.TraceLog(this, string.Format("Server computer - {0}", serverComputer.ComputerName));
                LogExt.TraceLog(this, string.Format("Workstations found - {0}", workStations.Count));

                // Every workstation is nested under the server node, and StartCheck is called on
                // each node as it is created.
                var serverNode = new NetworkTreeNode(serverComputer.ComputerId, serverComputer.ComputerName, serverComputer, IsCurrentComputer(serverComputer));
                serverNode.StartCheck();
                foreach (var workStation in workStations)
                {
                    var childNode = new NetworkTreeNode(workStation.ComputerId, workStation.ComputerName, workStation, IsCurrentComputer(workStation));
                    childNode.StartCheck();
                    serverNode.ChildNodes.Add(childNode);
                }

                // The server is wrapped in an unnamed root whose children become TreeItems, so the
                // bound tree's top level is the server alone.
                var rootNode = new NetworkTreeNode();
                rootNode.ChildNodes.Add(serverNode);

                foreach (var item in rootNode.ChildNodes)
                {
                    // The handler is attached to top-level items only, which here means the server
                    // node.
                    item.PropertyChanged += Item_PropertyChanged;
                    TreeItems.Add(item);
                }

                // Selecting the server fills the detail panel straight away.
                SelectedTreeItem = serverNode;

                LogExt.TraceLog(this, "Adding treeview nodes finished.");
                // Sends the server name with the "|RALLATO" suffix and the local id, with a new GUID
                // for each send.
                var envelope =
                    new NetworkEnvelope(
                        new GenericMessage<ComputerExtraInfo>(
                            new ComputerExtraInfo(serverComputer.ComputerName + "|RALLATO", _currentComputerId),
                            Guid.NewGuid().ToString()), typeof(GenericMessage<ComputerExtraInfo>));
                MessageManager.Inst.Send(envelope);
            }
            else
            {
                LogExt.TraceLog(this, "Unable to determine server computer.");
                // With no server row the tree stays empty and IsDrawingError is raised for bound
                // views. RetryCommand resets it and reloads.
                IsDrawingError = true;
            }
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            lock (_obj)
            {
                var node = sender as NetworkTreeNode;

                if (node != null)
                {
                    // Any property change on the node is handled, but MachineStatus is copied only
                    // when the node's Id matches the selected item's Id, ignoring case.
                    if (string.Compare(node.Id, SelectedTreeItem.Id, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        MachineStatus = node.Status;
                        RaisePropertyChanged("MachineStatus");
                    }
                }
            }
        }
    }
}
