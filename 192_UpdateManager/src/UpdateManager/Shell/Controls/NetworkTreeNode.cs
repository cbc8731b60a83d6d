/*
 * Bindable node in a network computer tree that works out whether a remote computer's update
 * service answers. A node for another computer subscribes to network messages at construction, and
 * StartCheck then arms a 10-second DispatcherTimer. A ComputerExtraInfo message with a non-blank
 * OS, a server name accepted against the proxy's server machine name, and a ComputerId equal to Id
 * makes the node unsubscribe, become Online and stop the timer. If the timer fires first, the node
 * unsubscribes and becomes RemoteServiceNotRunning. StartCheck must run before a matching reply
 * arrives, because the handler stops the timer that StartCheck creates.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using UpdateManager.Core.Communication;
using UpdateManager.Core.Communication.Channels;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Utils;
using Rallato.Updater.Core.Proxy;
using System;

namespace UpdateManager.Shell.Controls
{
    /// <summary>
    /// Network tree node class implementation which represents a node.
    /// </summary>
    public class NetworkTreeNode : INotifyPropertyChanged
    {
        /// <summary>
        /// Lock object that serialises concurrent calls to the network message handler.
        /// </summary>
        private readonly object _obj = new object();
        /// <summary>
        /// Stays null until StartCheck runs, and always stays null for the current computer's node.
        /// </summary>
        private DispatcherTimer _checkUpdatesTimer;
        private List<NetworkTreeNode> _childNodes;
        private bool _isCurrentComputer;
        private bool _isSelected;
        private ConnectionStatus _status;

        /// <summary>
        /// Initialize a new instance of NetworkTreeNode class.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="text"></param>
        /// <param name="nodeObject"></param>
        /// <param name="isCurrentPc"></param>
        public NetworkTreeNode(string id, string text, ComputerInfo nodeObject, bool isCurrentPc)
        {
            Text = text;
            Id = id;
            IsCurrentComputer = isCurrentPc;
            NodeObject = nodeObject;
            // Every node starts Offline. Only remote nodes later change this, through the message
            // handler or the timer.
            Status = ConnectionStatus.Offline;
            if (!IsCurrentComputer)
            {
                // The local computer needs no remote check, so its node never listens and keeps
                // its initial status.
                MessageManager.Inst.NetworkMessageReceived += Inst_NetworkMessageReceived;
            }
        }

        /// <summary>
        /// Initialize a new instance of NetworkTreeNode class.
        /// </summary>
        public NetworkTreeNode()
        {
        }

        /// <summary>
        /// Children of the tree node.
        /// </summary>
        public List<NetworkTreeNode> ChildNodes
        {
            // Created on first access, so callers never get null.
            get { return _childNodes ?? (_childNodes = new List<NetworkTreeNode>()); }
        }

        /// <summary>
        /// Tree node Identification.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// If the tree node is currently this computer or not.
        /// </summary>
        public bool IsCurrentComputer
        {
            get { return _isCurrentComputer; }
            set
            {
                _isCurrentComputer = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Indicator wether the current tree node is selected or not.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Typed as object even though the constructor passes a ComputerInfo.
        /// </summary>
        public object NodeObject { get; set; }

        /// <summary>
        /// Tree node status
        /// </summary>
        public ConnectionStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Tree node literal value.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Starts the reply timeout. Only remote nodes get a timer.
        /// </summary>
        public void StartCheck()
        {
            // We need to evalutate if the Update Manager for the remote computer
            // is not launched within 10 seconds.
            if (!IsCurrentComputer)
            {
                _checkUpdatesTimer = new DispatcherTimer();
                _checkUpdatesTimer.Tick += CheckUpdatesTimer_Tick;
                // TimeSpan(0, 0, 10) is 10 seconds.
                _checkUpdatesTimer.Interval = new TimeSpan(0, 0, 10);
                _checkUpdatesTimer.Start();
            }
        }

        private void CheckUpdatesTimer_Tick(object sender, EventArgs e)
        {
            // Stopped at once so the timeout fires only one time.
            _checkUpdatesTimer.Stop();
            LogExt.TraceLog(this, "_checkUpdatesTimer_Tick is Stopping");
            // Unsubscribing here stops a late reply from switching the status back to Online after
            // the timeout.
            MessageManager.Inst.NetworkMessageReceived -= Inst_NetworkMessageReceived;
            Status = ConnectionStatus.RemoteServiceNotRunning;
        }

        /// <summary>
        /// Network message notifier.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Inst_NetworkMessageReceived(object sender, ChannelEventArgs e)
        {
            LogExt.TraceLog(this, "NetworkTreeNode Inst_NetworkMessageReceived");
            // A null message is dropped before the lock is taken.
            if (e.Message == null)
            {
                return;
            }
            lock (_obj)
            {
                // Only GenericMessage<ComputerExtraInfo> bodies are considered. Any other message
                // type is ignored silently.
                if (e.Message.MessageBodyType != null &&
                    e.Message.MessageBodyType == typeof(GenericMessage<ComputerExtraInfo>))
                {
                    LogExt.TraceLog(this, "NetworkTreeNode Inst_NetworkMessageReceived ComputerExtraInfo");
                    var computerExtraInfo = e.Message.Body as GenericMessage<ComputerExtraInfo>;
                    // A failed cast (a null body) or a blank or whitespace OS leaves the node
                    // waiting for another message.
                    if (string.IsNullOrEmpty(computerExtraInfo?.Data.OperatingSystem?.Trim()))
                    {
                        LogExt.TraceLog(this, "NetworkTreeNode Inst_NetworkMessageReceived OperatingSystem is Null");
                        return;
                    }
                    // Replies that belong to a different update server are ignored.
                    if (!this.IsCorrectServer(computerExtraInfo))
                    {
                        LogExt.TraceLog(this, "NetworkTreeNode Inst_NetworkMessageReceived for server - " + computerExtraInfo.Data.ServerName);
                        return;
                    }
                    // The match ignores case, so "PC01" matches an Id of "pc01".
                    if (string.Compare(computerExtraInfo.Data.ComputerId, Id, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        LogExt.TraceLog(this, "NetworkTreeNode Inst_NetworkMessageReceived from ComputerID - " + computerExtraInfo.Data.ComputerId);
                        // The node unsubscribes first so no later reply is processed. It then
                        // stops the timer so RemoteServiceNotRunning is not set afterwards.
                        MessageManager.Inst.NetworkMessageReceived -= Inst_NetworkMessageReceived;
                        Status = ConnectionStatus.Online;
                        _checkUpdatesTimer.Stop();
                    }
                    else
                    {
                        // Replies for other computers are only logged, and the node keeps
                        // listening.
                        LogExt.TraceLog(this, "NetworkTreeNode Inst_NetworkMessageReceived - not handled:\n CurrentID: " + this.Id + 
                            " OS: " + computerExtraInfo?.Data?.OperatingSystem + " Server name: " + computerExtraInfo?.Data?.ServerName + 
                            " ComputerID: " + computerExtraInfo?.Data?.ComputerId + " FromComputerID: " + computerExtraInfo?.Data?.FromComputerId);
                    }
                }
            }
        }

        private bool IsCorrectServer(GenericMessage<ComputerExtraInfo> message)
        {
            // Compares this side's server machine name, taken from the proxy, with the ServerName
            // the remote computer reported.
            var parentMachineName = CoreUpdateManagerProxy.Inst.GetServerMachineName();
            var machineName = message.Data.ServerName;

            return ServerNameValidationHelper.IsCorrectServer(parentMachineName, machineName);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the name of the property setter that calls this method.
        /// </summary>
        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
