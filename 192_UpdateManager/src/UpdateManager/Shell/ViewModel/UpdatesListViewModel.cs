/*
 * Builds the lists of available and installed updates from the proxy and turns list selection into
 * "UpdateSelected" messages. Outside design mode the constructor fills the lists, writes the
 * current-version text to MainWindowViewModel.Instance and then publishes Instance. PopulateData
 * sends a tab badge count of Mandatory updates (shown by CustomTabItem), marks the view up to date
 * when there is no Mandatory or Hotfix update, and splits items into available and installed
 * lists. It then selects the first available item, or, if there is none, tells
 * UpdatesDetailViewModel after 100 ms to show the up-to-date state and the first installed item.
 * Both MainWindowViewModel.Instance and UpdatesDetailViewModel.Instance must exist before this is
 * constructed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using RelayCommand = Rallato.Controls.WPF.MVVM.RelayCommand;
using Rallato.Updater.Core.Proxy;
using UpdateManager.Core.Communication;
using UpdateManager.Core.Communication.Envelopes;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Utils;
using UpdateManager.Shell.Utils;
using UpdateManager.Shell.ViewModel.BaseClasses;

namespace UpdateManager.Shell.ViewModel
{
    /// <summary>
    /// Implementation of Update List ViewModel.
    /// </summary>
    internal class UpdatesListViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Assigned only at the end of the constructor, so it is still unset while PopulateData
        /// runs.
        /// </summary>
        public static UpdatesListViewModel Instance { get; private set; }

        private UpdateItem _selectedItem;
        private ICommand _selectItemCommand;
        private ICommand _installingCommand;
        /// <summary>
        /// Badge threshold: a count of 10 or more is shown as "9+".
        /// </summary>
        private const int UpdateCount = 10;
        private const string InstalledIconName = "Installed";

        /// <summary>
        /// Update list observable object.
        /// </summary>
        public ObservableCollection<UpdateItemViewModel> UpdatesList { get; set; } = new ObservableCollection<UpdateItemViewModel>();

        /// <summary>
        /// Installed updates. PopulateData fills it with fresh view models that have no icon or
        /// up-to-date flag.
        /// </summary>
        public ObservableCollection<UpdateItemViewModel> InstalledList { get; set; } = new ObservableCollection<UpdateItemViewModel>();

        /// <summary>
        /// Initialize a new instance of UpdatesListViewModel class.
        /// </summary>
        public UpdatesListViewModel()
        {

            if (IsDesignMode)
            {
                return;
            }

            PopulateData();

            var installed = InstalledList?.FirstOrDefault(c => c.IsInstalled);
            // The first installed item's DisplayName, with its product prefix replaced by "Current
            // version: ", becomes the version text. With no installed item the text is null.
            MainWindowViewModel.Instance.CurrentVersion = installed?.DisplayName.Replace("Pelnero ", "Current version: ");

            Instance = this;
        }

        public bool IsUpToDate { get; set; }

        public UpdateItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // A null value is stored without notification, message or change to the detail
                // pane.
                _selectedItem = value;

                if (_selectedItem == null)
                {
                    return;
                }

                RaisePropertyChanged("SelectedItem");
                SelectItem(_selectedItem);
                // Uses the detail view model's static Instance directly, so that view model must
                // already exist.
                UpdatesDetailViewModel.Instance.ShowIsUpToDate = Visibility.Collapsed;
            }
        }

        public ICommand SelectItemCommand
        {
            // Created on first access. Selection is always enabled.
            get { return _selectItemCommand ?? (_selectItemCommand = new RelayCommand(SelectCurrentItem, CanSelectCurrentItem)); }
        }

        /// <summary>
        /// Command version
        /// </summary>
        public ICommand InstallingCommand
        {
            // Enabled only while SelectedItem is not null.
            get { return _installingCommand ?? (_installingCommand = new RelayCommand(
                   ExecutedInstallingCommand,
                   CanExecuteClearCommand)); }
        }

        private void ExecutedInstallingCommand(object sender)
        {
            SelectedItem.IsInstalling = true;
        }

        private bool CanExecuteClearCommand(object sender)
        {
            if (SelectedItem == null)
            {
                return false;
            }
            return true;
        }

        private void SelectCurrentItem(object obj)
        {
            // A parameter that is not an UpdateItem is ignored.
            var selectedItem = obj as UpdateItem;
            if (selectedItem != null)
            {
                SelectedItem = selectedItem;
            }
        }

        private bool CanSelectCurrentItem(object obj)
        {
            return true;
        }

        /// <summary>
        /// Method to handle updates when item selected.
        /// </summary> 
        /// <param name="selectedItem"></param>
        private void SelectItem(UpdateItem selectedItem)
        {
            DispatcherExt.BeginInvoke(this, () =>
            {
                // The envelope carries the selected item for UpdatesDetailViewModel, which reloads
                // it by PkCode. It is sent at Loaded priority.
                var newSelectedItemEnvelope = new InternalMessageEnvelope(new CommandMessage("UpdateSelected", selectedItem, typeof(UpdateItem)), typeof(CommandMessage));
                MessageManager.Inst.Send(newSelectedItemEnvelope);
            },
                          System.Windows.Threading.DispatcherPriority.Loaded);
        }

        /// <summary>
        /// Get the icon for the update item.
        /// </summary> 
        /// <param name="item"></param>
        /// <returns></returns>
        private object GetItemIcon(UpdateItem item)
        {
            if (!item.IsInstalled)
            {
                // An update that is not installed gets the icon named after its ESeverity member.
                // Installed items get the "Installed" icon.
                return ImageHelper.GetIconFromResources(Enum.GetName(typeof(ESeverity), item.Severity));
            }
            return ImageHelper.GetIconFromResources(InstalledIconName);
        }

        /// <summary>
        /// Show Updates list if there is internet connection
        /// and current product installation activation is valid.
        /// </summary>
        private void ShowUpToDate()
        {
            // The up-to-date flag is set only with both an internet connection and a valid serial
            // number. Otherwise IsUpToDate stays false.
            if (CoreUpdateManagerProxy.Inst.HasInternetConnection && CoreUpdateManagerProxy.Inst.ValidSerialNumber)
            {
                DispatcherExt.BeginInvoke(this, () =>
                {
                    IsUpToDate = true;
                    RaisePropertyChanged("IsUpToDate");
                });
            }
        }

        /// <summary>
        /// Populate Update list for UI display.
        /// </summary>
        private void PopulateData()
        {
            // Both lists are cleared first so repeated calls do not duplicate entries.
            UpdatesList.Clear();
            InstalledList.Clear();
            try
            {
                var sortedUpdates = CoreUpdateManagerProxy.Inst.GetUpdatesList();
                SendNotificationText(sortedUpdates);

                // With no Mandatory or Hotfix update the view is up to date, and every update
                // group is expanded.
                if (!sortedUpdates.Any(x => x.UpdateGroup.UpdateGroupCategory == Rallato.Updater.Core.Proxy.EUpdateGroup.Mandatory || x.UpdateGroup.UpdateGroupCategory == Rallato.Updater.Core.Proxy.EUpdateGroup.Hotfix))
                {
                    ShowUpToDate();

                    sortedUpdates.ForEach(x => x.UpdateGroup.IsExpanded = true);
                }

                foreach (var item in sortedUpdates)
                {
                    var viewModel = new UpdateItemViewModel(item)
                    {
                        IsUpToDate = IsUpToDate,
                        Icon = GetItemIcon(item)
                    };

                    // Available items go to UpdatesList. Installed ones go to InstalledList as a
                    // separate new view model. Items that are neither are not listed but still get
                    // the handler below.
                    if (viewModel.IsAvailable)
                    {
                        viewModel.IsInstalled = false;
                        UpdatesList.Add(viewModel);
                    }
                    else if (viewModel.IsInstalled)
                    {
                        viewModel.IsInstalled = true;
                        InstalledList.Add(new UpdateItemViewModel(item));
                    }

                    // Any property change on a view model re-sends the badge count.
                    viewModel.PropertyChanged += UpdateItem_PropertyChanged;
                }

                if (UpdatesList.Count == 0)
                {
                    // Runs as a continuation after 100 ms and calls the detail view model directly
                    // rather than through a message.
                    Task.Delay(TimeSpan.FromMilliseconds(100)).ContinueWith(action =>
                    {
                        UpdatesDetailViewModel.Instance.ShowUpToDate();
                        var firstInstalled = InstalledList.FirstOrDefault();
                        if (firstInstalled != null)
                        {
                            UpdatesDetailViewModel.Instance.ShowSelectedItem(firstInstalled);
                        }
                    });
                }
                else
                {
                    // Selecting the first available item sends "UpdateSelected". Clearing the
                    // current item of the installed view leaves no installed row shown as
                    // selected.
                    SelectedItem = UpdatesList.FirstOrDefault();
                    CollectionViewSource.GetDefaultView(InstalledList).MoveCurrentTo(null);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the lists keep whatever was added before it.
                LogExt.ErrorLog(this, ex);
            }
        }

        private void SendNotificationText(IEnumerable<UpdateItem> items)
        {
            // Only Mandatory updates count. With 3 the message is Show "3", with 0 Hide "0", and
            // with 12 Show "9+".
            var mandatoryUpdates = items.Count(x => x.UpdateGroup.UpdateGroupCategory == Rallato.Updater.Core.Proxy.EUpdateGroup.Mandatory);

            var newMessage = new CommandMessage(mandatoryUpdates > 0 ? "ShowTabNotification" : "HideTabNotification", 
                                                mandatoryUpdates >= UpdateCount ? "9+" : mandatoryUpdates.ToString());
            MessageManager.Inst.Send(new InternalMessageEnvelope(newMessage, typeof(CommandMessage)));
        }

        private void UpdateItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {            
            // The recount uses UpdatesList, which holds only available items, not the original
            // full update list.
            SendNotificationText(UpdatesList);
        }

        private int pendingToInstallCount;
        public int PendingToInstallCount
        {
            get 
            {
                // The getter counts UpdatesList while the cached value is 0 or less. For example,
                // 4 items give 4, and that 4 is kept even if the list later changes.
                if (pendingToInstallCount <= 0)
                {
                    pendingToInstallCount = UpdatesList.Count();
                }
                return pendingToInstallCount;
            }
            set
            {
                // The assigned value is ignored: the setter re-reads the list count and notifies.
                pendingToInstallCount = UpdatesList.Count();
                RaisePropertyChanged("PendingToInstallCount");
            }
        }

        private int installedCount;
        public int InstalledCount
        {
            get 
            {
                // Same caching as PendingToInstallCount, but for InstalledList.
                if (installedCount <= 0)
                {
                    installedCount = InstalledList.Count();
                }
                return installedCount;
            }
            set
            {
                installedCount = InstalledList.Count();
                RaisePropertyChanged("InstalledCount");
            }
        }
    }
}
