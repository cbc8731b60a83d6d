/*
 * View-model for one update package in a WPF list. It holds flags for availability, install and
 * suspend state, and exposes commands that call the shared CoreUpdateManagerProxy to download,
 * install or postpone the package. It also derives which shared UpdateItemGroup the package
 * belongs to. Most flag setters re-announce the whole set of dependent properties, so computed
 * bindings such as IsActionButtonEnabled and UpdateGroup refresh after any change. The copy
 * constructor takes a snapshot of another item but does not copy IsInstallEnabled or the cached
 * commands.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Rallato.Controls.WPF.MVVM;

namespace Rallato.Updater.Core.Proxy
{
    public class UpdateItem : INotifyPropertyChanged
    {
        private string _descriptionText;
        private ICommand _downloadCommand;
        private ICommand _installCommand;
        private bool _isAvailable;
        private bool _isInstalled;
        private bool _isUpdated;
        private bool _isUpdating;
        private bool _isUpToDate;
        private bool _isInstalling;
        private bool _isSuspended;
        private ICommand _suspendCommand;

        public UpdateItem()
        {
        }

        /// <summary>
        /// Copies through the property setters, so the notifying setters run here too. The order
        /// does not matter, because no setter reads another flag.
        /// </summary>
        public UpdateItem(UpdateItem updateItem)
        {
            DescriptionText = updateItem.DescriptionText;
            IsUpdated = updateItem.IsUpdated;
            IsUpToDate = updateItem.IsUpToDate;
            IsUpdating = updateItem.IsUpdating;
            DisplayName = updateItem.DisplayName;
            Icon = updateItem.Icon;
            IsAvailable = updateItem.IsAvailable;
            IsDownloadable = updateItem.IsDownloadable;
            IsInstalled = updateItem.IsInstalled;
            IsInstalling = updateItem.IsInstalling;
            IsPackageNeedServer = updateItem.IsPackageNeedServer;
            IsSuspended = updateItem.IsSuspended;
            NoteUrl = updateItem.NoteUrl;
            PatchSize = updateItem.PatchSize;
            PkCode = updateItem.PkCode;
            ServerReq = updateItem.ServerReq;
            Severity = updateItem.Severity;
            Status = updateItem.Status;
            ToolTipText = updateItem.ToolTipText;
        }

        public string DescriptionText
        {
            get { return _descriptionText; }
            set
            {
                _descriptionText = value;
                RaiseItemChanged();
            }
        }

        public bool IsUpdated
        {
            get { return _isUpdated; }
            set
            {
                _isUpdated = value;
                RaiseItemChanged();
            }
        }

        public bool IsUpToDate
        {
            get { return _isUpToDate; }
            set
            {
                _isUpToDate = value;
                RaiseItemChanged();
            }
        }

        public bool IsUpdating
        {
            get { return _isUpdating; }
            set
            {
                _isUpdating = value;
                RaiseItemChanged();
            }
        }

        public string DisplayName { get; set; }

        /// <summary>
        /// Created lazily once and cached, so bindings keep seeing the same command instance. It is
        /// enabled only while CanDownloadUpdate holds.
        /// </summary>
        public ICommand DownloadCommand => _downloadCommand ?? (_downloadCommand = new RelayCommand(DownloadUpdate, CanDownloadUpdate));

        public object Icon { get; set; }

        public ICommand InstallCommand => _installCommand ?? (_installCommand = new RelayCommand(InstallUpdate, CanInstallUpdate));

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the middle clause reads as IsAvailable ||
        /// (!OfficeHasCsp &amp;&amp; !IsSuspended). Example: not installed, not installing,
        /// available, IsPackageNeedServer true, IsSuspended true and IsDownloadable false yields
        /// false because of the last clause.
        /// </summary>
        public bool IsActionButtonEnabled
        {
            get
            {
                return !IsInstalled &&
                       (IsAvailable || !CoreUpdateManagerProxy.Inst.OfficeHasCsp && !IsSuspended) &&
                       !IsInstalling && (!IsPackageNeedServer || !IsSuspended || IsDownloadable);
            }
        }

        public bool IsAvailable
        {
            get { return _isAvailable; }
            set
            {
                _isAvailable = value;
                RaiseItemChanged();
            }
        }

        public bool IsCritical => Severity == ESeverity.Critical;
        public bool IsRequired => Severity == ESeverity.Required;
        public bool IsOptional => Severity == ESeverity.Optional;
        /// <summary>
        /// A plain auto-property that raises no notification. Bindings see a new value only when
        /// some flag setter next calls RaiseItemChanged. The same holds for IsPackageNeedServer.
        /// </summary>
        public bool IsDownloadable { get; set; }

        public bool IsInstalled
        {
            get { return _isInstalled; }
            set
            {
                _isInstalled = value;
                RaiseItemChanged();
            }
        }

        public bool IsInstalling
        {
            get { return _isInstalling; }
            set
            {
                _isInstalling = value;
                RaiseItemChanged();
            }
        }

        public bool IsPackageNeedServer { get; set; }

        /// <summary>
        /// The setter announces only UpdateGroup. In SuspendUpdate, the DescriptionText assignment
        /// that follows raises the full notification set, which refreshes IsActionButtonEnabled as
        /// well.
        /// </summary>
        public bool IsSuspended
        {
            get { return _isSuspended; }
            set
            {
                _isSuspended = value;
                RaisePropertyChanged(nameof(UpdateGroup));
            }
        }

        public string NoteUrl { get; set; }

        public string PatchSize { get; set; }

        public string PkCode { get; set; }

        public bool ServerReq { get; set; }

        public ESeverity Severity { get; set; }

        public EItemStatus Status { get; set; }

        public ICommand SuspendCommand => _suspendCommand ?? (_suspendCommand = new RelayCommand(SuspendUpdate, CanSuspendUpdate));

        public string ToolTipText { get; set; }

        /// <summary>
        /// Recomputed on every read, so the group always follows the item's current flags. The
        /// returned objects are the shared instances from UpdateItemGroupHelper.
        /// </summary>
        public UpdateItemGroup UpdateGroup => GetUpdateGroup();

        private bool _isInstallEnabled;
        public bool IsInstallEnabled
        {
            get => _isInstallEnabled;

            set
            {
                _isInstallEnabled = value;
                RaisePropertyChanged(nameof(IsInstallEnabled));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the caller's name when none is passed. Every call in this
        /// class passes an explicit name instead.
        /// </summary>
        protected virtual void RaisePropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region Suspend

        private bool CanSuspendUpdate(object obj)
        {
            return !IsSuspended;
        }

        /// <summary>
        /// The command parameter arrives as an object, for example a string from XAML. It must
        /// parse as an int that is a defined PostponePeriod value; otherwise the call returns
        /// silently without changing anything.
        /// </summary>
        private void SuspendUpdate(object obj)
        {
            if (!int.TryParse(obj.ToString(), out int intPeriod))
                return;
            if (!System.Enum.IsDefined(typeof(PostponePeriod), intPeriod))
                return;
            var period = (PostponePeriod)intPeriod;
            // The proxy's return value becomes the new suspended state, so a rejected suspension
            // leaves the item unsuspended. The description is refreshed regardless of the outcome.
            IsSuspended = CoreUpdateManagerProxy.Inst.SuspendUpdate(PkCode, period);
            DescriptionText = CoreUpdateManagerProxy.Inst.GetDescriptionText(this);
            if (!IsSuspended)
                return;
            // UpdateGroup is re-evaluated here with IsSuspended now true. It resolves to the
            // shared Suspended group unless the item is installed, and that group's bulk actions
            // are enabled.
            UpdateGroup.IsDownloadAllEnabled = true;
            UpdateGroup.IsInstallAllEnabled = true;
            UpdateGroup.IsActionsEnabled = true;
        }

        /// <summary>
        /// Routes the int through the object overload so that the same parsing and range check
        /// apply.
        /// </summary>
        public void SuspendUpdate(int period)
        {
            SuspendUpdate(period.ToString());
        }

        #endregion

        /// <summary>
        /// Announces every state-dependent property at once, because computed ones such as
        /// IsActionButtonEnabled and UpdateGroup have no setters of their own.
        /// </summary>
        private void RaiseItemChanged()
        {
            RaisePropertyChanged(nameof(DescriptionText));
            RaisePropertyChanged(nameof(IsAvailable));
            RaisePropertyChanged(nameof(IsUpdated));
            RaisePropertyChanged(nameof(IsUpToDate));
            RaisePropertyChanged(nameof(IsUpdating));
            RaisePropertyChanged(nameof(IsInstallEnabled));
            RaisePropertyChanged(nameof(IsInstalling));
            RaisePropertyChanged(nameof(IsInstalled));
            RaisePropertyChanged(nameof(IsActionButtonEnabled));
            RaisePropertyChanged(nameof(IsPackageNeedServer));
            RaisePropertyChanged(nameof(IsDownloadable));
            RaisePropertyChanged(nameof(UpdateGroup));
        }

        /// <summary>
        /// Suspension outranks availability only for items that are not installed. An installed
        /// item always lands in Installed, whatever IsSuspended says.
        /// </summary>
        private UpdateItemGroup GetUpdateGroup()
        {
            if (IsSuspended && !IsInstalled)
                return UpdateItemGroupHelper.Inst.Suspended;
            return IsInstalled ? UpdateItemGroupHelper.Inst.Installed : UpdateItemGroupHelper.Inst.Available;
        }

        #region Download

        private bool CanDownloadUpdate(object obj)
        {
            return IsDownloadable && IsAvailable;
        }

        /// <summary>
        /// IsInstalling is raised before the call and then replaced by the proxy's boolean result,
        /// so it stays true only if the proxy returns true.
        /// </summary>
        private void DownloadUpdate(object obj)
        {
            IsInstalling = true;
            IsInstalling = CoreUpdateManagerProxy.Inst.StartDownloadProcess(new List<string> { PkCode });
        }

        #endregion

        #region Install

        /// <summary>
        /// Server-dependent packages cannot be installed through this command. IsInstallEnabled,
        /// which nothing in this class sets, must also be true.
        /// </summary>
        private bool CanInstallUpdate(object obj)
        {
            return !IsPackageNeedServer && IsAvailable && IsInstallEnabled;
        }

        /// <summary>
        /// Follows the same pattern as DownloadUpdate, but sends the single package code to
        /// StartInstallProcess.
        /// </summary>
        private void InstallUpdate(object obj)
        {
            IsInstalling = true;
            IsInstalling = CoreUpdateManagerProxy.Inst.StartInstallProcess(new List<string> { PkCode });
        }

        #endregion
    }
}
