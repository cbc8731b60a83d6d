/*
 * Rebuilds the side-bar toolbar when a "LoadToolBar" command arrives and picks its initial item
 * from the message content. Selecting an item sends that item's Tag as a command and sets the
 * status bar to "Ready". It also refreshes the footer with the install version and a server or
 * workstation marker.
 */
using System.Collections.ObjectModel;
using Rallato.Updater.Core.Proxy;
using UpdateManager.Core.Communication;
using UpdateManager.Core.Communication.Channels;
using UpdateManager.Core.Communication.Envelopes;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Settings;
using UpdateManager.Core.Utils;
using UpdateManager.Shell.Controls;
using UpdateManager.Shell.Utils;
using UpdateManager.Shell.ViewModel.BaseClasses;
using UpdateManager.Shell.ViewModel.Interfaces;

namespace UpdateManager.Shell.ViewModel
{
    internal class ToolbarViewModel : BaseViewModel, ISideBarViewModel
    {
        private ToolbarItem _selectedItem;

        public ToolbarViewModel()
        {
            if (!IsDesignMode)
            {
                MessageManager.Inst.InternalMessageReceived += Inst_InternalMessageReceived;
            }
        }

        public ObservableCollection<ToolbarItem> ToolbarItems { get; set; } = new ObservableCollection<ToolbarItem>();

        public string FooterText { get; set; }

        public string Title { get; set; } = "Settings";

        public ToolbarItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;

                // Null clears the selection without sending anything. Re-selecting the same item
                // sends its commands again.
                if (_selectedItem == null)
                {
                    return;
                }

                SelectItem(_selectedItem.Tag);
            }
        }

        private void Inst_InternalMessageReceived(object sender, ChannelEventArgs e)
        {
            if (e.Message.MessageBodyType != null && e.Message.MessageBodyType == typeof(CommandMessage))
            {
                var message = (object)e.Message.Body as CommandMessage;

                if (message != null && message.Command == "LoadToolBar")
                {
                    bool isExtendedMode = AppSettingsService.Inst.GetBool("IsExtendedMode", false);

                    // Extended mode shifts the indexes by one. Normally settings is item 1 and any
                    // positive number selects item 0; in extended mode settings is item 2 and a
                    // positive number selects item 1.
                    int indexAdjustment = 0;
                    int settingsIndex = 1;

                    if (isExtendedMode)
                    {
                        indexAdjustment = 1;
                        settingsIndex = 2;
                    }

                    ToolbarItems.Clear();
                    ToolbarItemsInitializer.GetToolbarItems().ForEach(x => ToolbarItems.Add(x));

                    // Content is compared in lower case, so "Settings" or "SETTINGS" also pick the
                    // settings entry.
                    if (message.Content.ToLowerInvariant() == "settings")
                    {
                        SelectedItem = ToolbarItems[settingsIndex];
                    }
                    else
                    {
                        int index;
                        // Zero or a negative number selects item 0. Text that is neither numeric
                        // nor "settings" leaves SelectedItem unchanged, yet it is still notified
                        // below.
                        if (int.TryParse(message.Content, out index))
                        {
                            SelectedItem = index > 0 ? ToolbarItems[indexAdjustment] : ToolbarItems[0];
                        }
                    }

                    RaisePropertyChanged("SelectedItem");
                }
            }
        }

       private void SelectItem(string selectedItem)
        {
            this.BeginInvoke(() =>
            {
                // Queued at Loaded priority. The item's Tag goes out as a CommandMessage with
                // empty content, followed by a StatusBarShowText "Ready" message for the status
                // bar.
                MessageManager.Inst.Send(new InternalMessageEnvelope(new CommandMessage(selectedItem, string.Empty), typeof(CommandMessage)));
                MessageManager.Inst.Send(new InternalMessageEnvelope(new CommandMessage("StatusBarShowText", "Ready"), typeof(CommandMessage)));

                var isServer = CoreUpdateManagerProxy.Inst.IsServer ? "S" : "W";
                // The footer reads as the install version followed by "-(S)" on a server or "-(W)"
                // on a workstation.
                FooterText = CoreUpdateManagerProxy.Inst.InfoObj.GetInstallVersion() + "-(" + isServer + ")";
                RaisePropertyChanged("FooterText");
            }, System.Windows.Threading.DispatcherPriority.Loaded);
        }
    }
}
