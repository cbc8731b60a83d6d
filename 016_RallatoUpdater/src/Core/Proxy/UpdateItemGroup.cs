/*
 * View-model for a heading that groups UpdateItem rows. It holds display data (title, sort order,
 * icon and category), enable flags for bulk actions, and commands that download, install or
 * postpone every item in the group. The commands do not keep the items themselves. They expect the
 * group's item collection as the CommandParameter, typed as ReadOnlyObservableCollection<object>
 * (the type a WPF CollectionViewGroup exposes as Items), and do nothing for any other parameter.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Rallato.Controls.WPF.MVVM;

namespace Rallato.Updater.Core.Proxy
{
    public class UpdateItemGroup : INotifyPropertyChanged
    {
        private ICommand _downloadAllCommand;
        private ICommand _installAllCommand;
        private bool _isActionsEnabled;
        private bool _isDownloadAllEnabled;
        private bool _isInstallAllEnabled;
        private ICommand _suspendAllWeekCommand;
        private ICommand _suspendAllMonthCommand;
        private bool _isExpanded;

        public UpdateItemGroup(string title, int sortOrder, bool isExpanded, bool isActionsEnabled, string icon, EUpdateGroup updateGroupCategory)
        {
            Title = title;
            SortOrder = sortOrder;
            IsExpanded = isExpanded;
            IsActionsEnabled = isActionsEnabled;
            Icon = icon;
            UpdateGroupCategory = updateGroupCategory;
        }

        /// <summary>
        /// Created lazily and cached. CanDownloadAllUpdates always returns true, so the separate
        /// IsDownloadAllEnabled flag is the only enable state this class offers for the download
        /// action.
        /// </summary>
        public ICommand DownloadAllCommand => _downloadAllCommand ?? (_downloadAllCommand = new RelayCommand(DownloadAllUpdates, CanDownloadAllUpdates));

        public string Icon { get; private set; }

        public ICommand InstallAllCommand => _installAllCommand ?? (_installAllCommand = new RelayCommand(InstallAllUpdates, CanInstallAllUpdates));

        public bool IsActionsEnabled
        {
            get { return _isActionsEnabled; }
            set
            {
                _isActionsEnabled = value;
                RaisePropertyChanged(nameof(IsActionsEnabled));
            }
        }

        public bool IsDownloadAllEnabled
        {
            get { return _isDownloadAllEnabled; }
            set
            {
                _isDownloadAllEnabled = value;
                RaisePropertyChanged(nameof(IsDownloadAllEnabled));
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                RaisePropertyChanged(nameof(IsExpanded));
            }
        }

        public bool IsInstallAllEnabled
        {
            get { return _isInstallAllEnabled; }
            set
            {
                _isInstallAllEnabled = value;
                RaisePropertyChanged(nameof(IsInstallAllEnabled));
            }
        }

        /// <summary>
        /// A plain auto-property. Unlike the other enable flags, it raises no notification when
        /// set, although SuspendItems announces it after a bulk postpone.
        /// </summary>
        public bool IsSuspendAllEnabled { get; set; }

        public int SortOrder { get; private set; }

        public ICommand SuspendAllMonthCommand => _suspendAllMonthCommand ?? (_suspendAllMonthCommand = new RelayCommand(SuspendAllMonthUpdates, CanSuspendAllUpdates));

        public ICommand SuspendAllWeekCommand => _suspendAllWeekCommand ?? (_suspendAllWeekCommand = new RelayCommand(SuspendAllWeekUpdates, CanSuspendAllUpdates));

        public string Title { get; private set; }

        public EUpdateGroup UpdateGroupCategory { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Suspend

        private void SuspendAllWeekUpdates(object obj)
        {
            SuspendItems(obj, PostponePeriod.Week);
        }

        /// <summary>
        /// Sets each item's suspended state to the proxy's result for its package code and
        /// refreshes its description. Entries that are not UpdateItem are skipped. The group's
        /// flags are then re-announced without being changed, so bindings re-read their current
        /// values.
        /// </summary>
        private void SuspendItems(object obj, PostponePeriod period)
        {
            if (obj is ReadOnlyObservableCollection<object> items)
            {
                foreach (var item in items)
                    if (item is UpdateItem updateItem)
                    {
                        updateItem.IsSuspended = CoreUpdateManagerProxy.Inst.SuspendUpdate(updateItem.PkCode, period);
                        updateItem.DescriptionText = CoreUpdateManagerProxy.Inst.GetDescriptionText(updateItem);
                    }
                RaisePropertyChanged(nameof(IsDownloadAllEnabled));
                RaisePropertyChanged(nameof(IsInstallAllEnabled));
                RaisePropertyChanged(nameof(IsSuspendAllEnabled));
                RaisePropertyChanged(nameof(IsActionsEnabled));
            }
        }

        private void SuspendAllMonthUpdates(object obj)
        {
            SuspendItems(obj, PostponePeriod.Month);
        }

        /// <summary>
        /// Always true, so both postpone commands stay enabled whatever IsSuspendAllEnabled says.
        /// </summary>
        private bool CanSuspendAllUpdates(object obj)
        {
            return true;
        }

        #endregion

        #region Download

        private bool CanDownloadAllUpdates(object obj)
        {
            return true;
        }

        private void DownloadAllUpdates(object obj)
        {
            // Every entry must be an UpdateItem here, because Cast throws InvalidCastException
            // otherwise, unlike SuspendItems, which skips such entries. Only available items are
            // sent, in collection order, and an empty list still reaches the proxy when none
            // qualify.
            if (obj is ReadOnlyObservableCollection<object> items)
            {
                var pkgs = items.Cast<UpdateItem>().Where(x => x.IsAvailable).Select(x => x.PkCode).ToList();
                CoreUpdateManagerProxy.Inst.StartDownloadProcess(pkgs);
            }
        }

        #endregion

        #region Install

        private bool CanInstallAllUpdates(object obj)
        {
            return true;
        }

        private void InstallAllUpdates(object obj)
        {
            if (obj is ReadOnlyObservableCollection<object> items)
            {
                // Applies the same filter as DownloadAllUpdates, sending the package codes to
                // StartInstallProcess.
                var pkgs = items.Cast<UpdateItem>().Where(x => x.IsAvailable).Select(x => x.PkCode).ToList();
                CoreUpdateManagerProxy.Inst.StartInstallProcess(pkgs);
            }
        }

        #endregion
    }
}
