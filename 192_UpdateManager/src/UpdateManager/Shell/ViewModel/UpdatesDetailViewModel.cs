/*
 * Detail pane view model that shows the selected update's description or an "up to date" state.
 * Outside design mode the constructor reads the What's New URLs, shows loading and subscribes to
 * internal messages. It also publishes itself as the static Instance, which UpdatesListViewModel
 * calls directly. An "UpdateSelected" command makes it reload the item from the proxy by PkCode
 * and show it, and a missing item shows the up-to-date state. Display changes are queued through
 * DispatcherExt.BeginInvoke and end with RaisePropertiesChanges, which re-notifies every bound
 * property because most of them are plain auto-properties. ShowSelectedItem then queues
 * GetWhatsNewContent on the thread pool to choose the What's New URL.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Rallato.Updater.Core.Proxy;
using UpdateManager.Core.Communication;
using UpdateManager.Core.Communication.Channels;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Utils;
using UpdateManager.Shell.Properties;
using UpdateManager.Shell.ViewModel.BaseClasses;
using UpdateManager.Shell.ViewModel.Interfaces;
using WhatsNew.Resources;

namespace UpdateManager.Shell.ViewModel
{
    /// <summary>
    /// Update details viewmodel
    /// </summary>
    internal class UpdatesDetailViewModel : BaseViewModel, IDisposable, ISideBarViewModel
    {
        /// <summary>
        /// Backing field for IsNoErrorOccurred, whose setter also changes the loaded flags and
        /// IsLoading.
        /// </summary>
        private bool _isNoErrorOccurred;
        /// <summary>
        /// Both URLs are assigned only outside design mode and stay null in the designer.
        /// </summary>
        private readonly string WWW_BASE_WHATSNEW;
        private readonly string WWW_BASE_CANADA_WHATSNEW;
        private Visibility _showIsUpToDate;

        public string Title { get; set; } = "Updates";

        /// <summary>
        /// Initialize a new instance of UpdatesDetailViewModel class.
        /// </summary>
        public UpdatesDetailViewModel()
        {
            // Set before the design-mode check so the designer also starts with the up-to-date
            // panel hidden.
            ShowIsUpToDate = Visibility.Collapsed;
            if (!IsDesignMode)
            {
                WWW_BASE_WHATSNEW = Parameters.WHATSNEW_URL;
                WWW_BASE_CANADA_WHATSNEW = Parameters.WHATSNEW_CANADA_URL;

                DisplayName = Properties.Resources.IDS_LOADING;
                IsServerFirst = false;
                // Starts as true. ShowSelectedItem and ShowUpToDate later reset it to false.
                IsAboutTextLoaded = true;
                ShowLoading(true);
                MessageManager.Inst.InternalMessageReceived += Inst_MessageReceived;
            }

            // Instance is assigned even in design mode, and the last constructed instance wins.
            Instance = this;
        }

        public Visibility ShowIsUpToDate
        {
            get { return _showIsUpToDate; }
            set
            {
                _showIsUpToDate = value;
                // Raises every bound property, not only ShowIsUpToDate.
                RaisePropertiesChanges();
            }
        }
        /// <summary>
        /// UpdatesListViewModel reads this, so it must be constructed before an item is selected
        /// there.
        /// </summary>
        public static UpdatesDetailViewModel Instance { get; internal set; }
        public string DescriptionText { get; set; }
        public string DisplayName { get; set; }
        public Color DisplayNameColor { get; set; }
        public string FileName { get; set; }
        public Color HeaderColor { get; set; }

        /// <summary>
        /// If the About Text (Inline Text from the web) have been load or not.
        /// </summary>
        public bool IsAboutTextLoaded { get; set; }

        /// <summary>
        /// Indicator wether no errors occurred.
        /// </summary>
        public bool IsNoErrorOccurred
        {
            get { return _isNoErrorOccurred; }
            set
            {
                _isNoErrorOccurred = value;

                // If there was no error occurred, then we need to reflect the status to the rest.
                IsHtmlLoaded &= value;
                IsAboutTextLoaded &= value;
                // False always clears IsLoading. True clears it only if a flag is still set: with
                // IsHtmlLoaded=true and IsAboutTextLoaded=false, setting true makes IsLoading
                // false, but with both flags false IsLoading keeps its value.
                if (!value || (IsHtmlLoaded || IsAboutTextLoaded))
                {
                    // No error and html or about is loaded then we can stop the isLoading object.
                    IsLoading = false;
                }
                RaisePropertiesChanges();
            }
        }

        /// <summary>
        /// If the URL web has been loaded or not.
        /// </summary>
        public bool IsHtmlLoaded { get; set; }
        /// <summary>
        /// Currently Performing Operation or System is Busy
        /// </summary>
        public bool IsLoading { get; set; }
        /// <summary>
        /// Set the requirement for the Server to be Upgrade First without attaching it to the System.
        /// </summary>
        public bool IsPackageNeedServer { get; set; }
        public bool IsServerFirst { get; set; }
        public string PatchSize { get; set; }

        /// <summary>
        /// Internal message notifier.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Inst_MessageReceived(object sender, ChannelEventArgs e)
        {
            // All messages are ignored while the main window reports a general error.
            if (MainWindowViewModel.Instance.IsGeneralError())
            {
                return;
            }

            // After this type check the body is cast directly, not with as.
            if (e.Message.MessageBodyType != null &&
                e.Message.MessageBodyType == typeof(CommandMessage))
            {
                CommandMessage message = ((CommandMessage)e.Message.Body);
                if (message.Command == "UpdateSelected")
                {
                    // The pane switches back to the loading text before the lookup so the old item
                    // is not shown meanwhile.
                    DisplayName = Properties.Resources.IDS_LOADING;
                    IsServerFirst = false;
                    ShowLoading(true);
                    UpdateItem item = message.ExtaObject as UpdateItem;
                    // A missing payload or one that is not an UpdateItem shows the up-to-date
                    // state.
                    if (item == null)
                    {
                        ShowUpToDate();

                        return;
                    }

                    // The item is read again from the proxy by PkCode. A null result returns with
                    // the loading state left in place.
                    var result = CoreUpdateManagerProxy.Inst.GetItem(item.PkCode);
                    if (result == null)
                    {
                        return;
                    }

                    ShowSelectedItem(result);
                }
            }
        }

        /// <summary>
        /// Show UpToDate message
        /// </summary>
        public void ShowUpToDate()
        {
            // Every field is reset inside one dispatcher callback, so the view sees the up-to-date
            // state in one notification pass.
            DispatcherExt.BeginInvoke(this, () =>
                    {
                        IsLoading = false;
                        IsServerFirst = false;
                        IsPackageNeedServer = false;
                        DescriptionText = string.Empty;
                        PatchSize = string.Empty;
                        IsAboutTextLoaded = false;
                        IsNoErrorOccurred = true;
                        IsHtmlLoaded = false;
                        ShowIsUpToDate = Visibility.Visible;
                        
                        RaisePropertiesChanges();
                    });
        }

        /// <summary>
        /// Function for showing loading.
        /// </summary> 
        /// <param name="isLoading"></param>
        private void ShowLoading(bool isLoading)
        {
            // The isLoading argument is captured for the queued callback, so the value in effect
            // when it runs is the one passed here.
            DispatcherExt.BeginInvoke(this, () =>
                        {
                            IsLoading = isLoading;
                            RaisePropertiesChanges();
                        });
        }

        /// <summary>
        /// Each bound property is named here as a string. A new bound auto-property must be added
        /// to this list, or the view will not refresh it, because its setter does not notify.
        /// </summary>
        private void RaisePropertiesChanges()
        {
            RaisePropertyChanged("IsLoading");
            RaisePropertyChanged("IsAboutTextLoaded");
            RaisePropertyChanged("IsHtmlLoaded");
            RaisePropertyChanged("IsNoErrorOccurred");
            RaisePropertyChanged("IsPackageNeedServer");
            RaisePropertyChanged("IsServerFirst");
            RaisePropertyChanged("DisplayName");
            RaisePropertyChanged("DescriptionText");
            RaisePropertyChanged("PatchSize");
            RaisePropertyChanged("FileName");
            RaisePropertyChanged("HeaderColor");
            RaisePropertyChanged("DisplayNameColor");
            RaisePropertyChanged("DisplayName");
            RaisePropertyChanged("ShowIsUpToDate");
        }

        /// <summary>
        /// Show the selected item.
        /// </summary>
        /// <param name="item"></param>
        public void ShowSelectedItem(UpdateItem item)
        {
            DispatcherExt.BeginInvoke(this, () =>
                        {
                            DisplayName = item.DisplayName;
                            IsServerFirst = item.ServerReq;
                            IsPackageNeedServer = item.IsPackageNeedServer;
                            DescriptionText = item.DescriptionText;
                            PatchSize = item.PatchSize;
                            // The header colour is fixed to white and the name colour to opaque
                            // grey (255, 87, 87, 87).
                            HeaderColor = System.Windows.Media.Colors.White;
                            DisplayNameColor = Color.FromArgb(255, 87, 87, 87);
                            IsHtmlLoaded = false;
                            IsAboutTextLoaded = false;
                            // Both loaded flags were just cleared, so this setter does not clear
                            // IsLoading here.
                            IsNoErrorOccurred = true;
                            RaisePropertiesChanges();
                            // Queued from inside the dispatcher callback, so GetWhatsNewContent
                            // starts only after the fields above are set, and it runs on a
                            // thread-pool thread.
                            System.Threading.ThreadPool.QueueUserWorkItem(s => GetWhatsNewContent());
                        });
        }

        /// <summary>
        /// Asynchronous method. Pass this to a Tread.
        /// </summary>
        private void GetWhatsNewContent()
        {
            // These assignments run off the dispatcher and do not notify by themselves. The queued
            // ShowLoading callback raises them later.
            IsAboutTextLoaded = false;
            IsNoErrorOccurred = true;
            IsHtmlLoaded = true;
            ShowLoading(true);
            // IsCanadaInstallation picks which of the two URLs from the constructor is used.
            // FileName reaches the view only on a RaisePropertiesChanges that runs after this
            // line.
            FileName = CoreUpdateManagerProxy.Inst.InfoObj.IsCanadaInstallation ? WWW_BASE_CANADA_WHATSNEW : WWW_BASE_WHATSNEW;
        }

        public void Dispose()
        {
            // Removes the subscription made in the constructor so this instance stops handling
            // "UpdateSelected".
            MessageManager.Inst.InternalMessageReceived -= Inst_MessageReceived;
        }
    }
}
