/*
 * Backs the updater's main window: it tracks the current page, the error banner, the user's rights
 * and the window state. Pages are switched by command strings from the internal message channel or
 * by selection changes in the sidebar list. Each switch first asks the shown tab page whether it
 * may close, then reuses or builds the target view and stores it in a keyed cache. Page changes
 * and error checks feed a shared error text that decides whether the banner or the content is
 * visible. Closing the window is refused while a main-page process is running; otherwise the whole
 * process exits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using Rallato.Common.Security;
using Rallato.Shared.Legacy;
using RelayCommand = Rallato.Controls.WPF.MVVM.RelayCommand;
using Rallato.Updater.Core.Proxy;
using UpdateManager.Core.Communication;
using UpdateManager.Core.Communication.Channels;
using UpdateManager.Core.Communication.Envelopes;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Utils;
using UpdateManager.Shell.View;
using UpdateManager.Shell.ViewModel;
using UpdateManager.Shell.ViewModel.BaseClasses;
using UpdateManager.Shell.ViewModel.Interfaces;
using UpdateManager.Shell.Utils;

namespace UpdateManager.Shell
{
    public class MainWindowViewModel : BaseViewModel
    {
        /// <summary>
        /// Page cache keyed by "Help", "HomeTabs", "Settings", "Updates" and "HowTo". Each key is
        /// created on first visit and then reused, except "Updates", which is rebuilt on every
        /// visit.
        /// </summary>
        private readonly Dictionary<string, UserControl> _sideBarViews = new Dictionary<string, UserControl>();
        private bool _isTopMost;
        private Visibility _visibility;
        private UserControl _currentView;

        private string _generalError;
        private Visibility m_generalErrorVisibility = Visibility.Collapsed;
        private string _generalErrorPart2;
        /// <summary>
        /// Starts true and is cleared when a page is shown or an error is reported.
        /// </summary>
        private bool _isLoading = true;
        /// <summary>
        /// Set by the "MainPageProcessStarted" command and cleared by NavigateToUpdatePage. While
        /// it is set, Window_Closing cancels the close.
        /// </summary>
        private bool _isMainPageProcessStarted;
        private bool _isEnabled;
        private string _currentVersion;

        /// <summary>
        /// The sidebar's items. Selection changes on their default collection view drive navigation
        /// through CurrentChanged.
        /// </summary>
        public List<ISideBarViewModel> SideBarViewModels { get; set; } = new List<ISideBarViewModel>
        {
            new UpdatesDetailViewModel(), new ToolbarViewModel(), new HowToViewModel()
        };

        public Visibility GeneralErrorVisibility 
        { 
            get => m_generalErrorVisibility; 
            set => m_generalErrorVisibility = value; 
        }

        public IPermissionsUseCase PermissionsUseCase { get; } = new PermissionsUseCase();

        /// <summary>
        /// Publishes itself as Instance, so the most recently built view model is the one other
        /// code reaches. It then hooks sidebar selection and internal messages, and loads rights
        /// before the window binds.
        /// </summary>
        public MainWindowViewModel()
        {
            Instance = this;
            AutoUpdateWarningPopUpViewModel = new AutoUpdateWarningPopUpViewModel();

            CollectionViewSource.GetDefaultView(SideBarViewModels).CurrentChanged += CurrentChanged;
            MessageManager.Inst.InternalMessageReceived += Inst_InternalMessageReceived;
            WindowClosingCommand = new RelayCommand(p =>
            {
                // The caller's event args are passed on when given, so a Cancel set by
                // Window_Closing reaches the real close.
                Window_Closing(null, p as CancelEventArgs ?? new CancelEventArgs());
            });
            LoadUserPermissions();
        }

        /// <summary>
        /// With passwords off, both rights are granted and UserId is emptied. With passwords on and
        /// a logged-in user, each right is asked for that user. With passwords on and no user, both
        /// rights are false. PermissionLinkLabel reads the resulting UserId.
        /// </summary>
        public void LoadUserPermissions()
        {
            ArePasswordsEnabled = PermissionsUseCase.ArePasswordsEnabled();
            UserId = PermissionsUseCase.GetLoggedInUser();
            if (ArePasswordsEnabled && !string.IsNullOrEmpty(UserId))
            {
                UserId = PermissionsUseCase.GetLoggedInUser();
                HasAdminUtilitiesPermission = PermissionsUseCase.DoesUserHaveRight(UserId, EPermission.AdminUtilities);
                HasLauchScheduleTasksPermission = PermissionsUseCase.DoesUserHaveRight(UserId, EPermission.LaunchScheduledTasks);
            }
            else
            {
                UserId = string.Empty;
                HasAdminUtilitiesPermission = !ArePasswordsEnabled;
                HasLauchScheduleTasksPermission = !ArePasswordsEnabled;
            }
        }

        /// <summary>
        /// Reloads rights, then asks the automatic-update page and every updates-list row to
        /// refresh. The list is copied with ToList, so the loop walks a snapshot rather than the
        /// live collection.
        /// </summary>
        public void OnLogIn()
        {
            LoadUserPermissions();
            AutomaticUpdateViewModel.Instance?.Refresh();
            var updatesViewModel = UpdatesListViewModel.Instance;
            if (updatesViewModel == null) return;
            foreach (var updatesViewModelUpdatesListElement in updatesViewModel.UpdatesList.ToList())
            {
                updatesViewModelUpdatesListElement.Refresh();
            }

        }
        /// <summary>
        /// Chooses the log-in wording only when passwords are on and nobody is logged in, for
        /// example after LoadUserPermissions cleared UserId.
        /// </summary>
        public string PermissionLinkLabel
        {
            get
            {
                string label = "Switch to User with Edit Rights";
                if (ArePasswordsEnabled && string.IsNullOrEmpty(UserId))
                {
                    label = "Log in as user with edit rights";
                }

                return label;
            }
        }

        /// <summary>
        /// Set in the constructor and never cleared.
        /// </summary>
        public static MainWindowViewModel Instance { get; private set; }

        public UserControl CurrentView
        {
            get => _currentView;
            // After each view change the error is re-applied, because banner visibility depends on
            // whether the How To view is the one shown.
            set
            {
                _currentView = value;
                RaisePropertyChanged("CurrentView");
                RefreshGeneralError();
            }
        }

        public string GeneralError
        {
            get => _generalError;
            // Visibility is derived here rather than stored by callers. A blank or whitespace-only
            // text, or the How To view being shown, collapses the banner. Content is always the
            // opposite of the banner. Example: text "x" on the Settings page gives banner Visible
            // and content Collapsed. The same text on How To gives banner Collapsed and content
            // Visible.
            set
            {
                _generalError = value;
                GeneralErrorVisibility = !IsGeneralError() || HowToViewVisible()
                    ? Visibility.Collapsed
                    : Visibility.Visible;
                ContentVisibility = GeneralErrorVisibility == Visibility.Visible
                    ? Visibility.Collapsed
                    : Visibility.Visible;
                RaisePropertyChanged("GeneralError");
                RaisePropertyChanged("GeneralErrorVisibility");
                RaisePropertyChanged("ContentVisibility");
            }
        }


        public string GeneralErrorPart2
        {
            get => _generalErrorPart2;
            set
            {
                _generalErrorPart2 = value;
                RaisePropertyChanged("GeneralErrorPart2");
            }
        }

        /// <summary>
        /// Written only by the GeneralError setter, which also raises its change notification.
        /// </summary>
        public Visibility ContentVisibility { get; set; }

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                if (value == _isEnabled) return;
                _isEnabled = value;
                RaisePropertyChanged("IsEnabled");
            }
        }

        public bool IsTopMost
        {
            get => _isTopMost;
            set
            {
                if (value == _isTopMost) return;
                _isTopMost = value;
                RaisePropertyChanged("IsTopMost");
            }
        }

        public Visibility Visibility
        {
            get => _visibility;
            set
            {
                if (value == _visibility) return;
                _visibility = value;
                RaisePropertyChanged("Visibility");
            }
        }

        public AutoUpdateWarningPopUpViewModel AutoUpdateWarningPopUpViewModel { get; }

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (value == _isLoading) return;
                _isLoading = value;
                RaisePropertyChanged("IsLoading");
            }
        }

        public string CurrentVersion
        {
            get => _currentVersion;
            set
            {
                if (value == _currentVersion) return;
                _currentVersion = value;
                RaisePropertyChanged("CurrentVersion");
            }
        }

        public RelayCommand WindowClosingCommand { get; set; }

        public string UserId { get; set; }

        public bool ArePasswordsEnabled { get; set; }

        public bool HasAdminUtilitiesPermission { get; set; }

        public bool HasLauchScheduleTasksPermission { get; set; }

        /// <summary>
        /// Only envelopes whose body type is CommandMessage get past the filter. The switch runs
        /// inside the BeginInvoke callback, and command strings without a case are ignored.
        /// </summary>
        private void Inst_InternalMessageReceived(object sender, ChannelEventArgs e)
        {
            if (e.Message is null || e.Message.MessageBodyType is null ||
                e.Message.MessageBodyType != typeof(CommandMessage))
            {
                return;
            }

            var cmdMessage = e.Message.Body as CommandMessage;
            this.BeginInvoke(() =>
            {
                switch (cmdMessage?.Command)
                {
                    case "Hide":
                        Visibility = Visibility.Hidden;
                        break;

                    case "MainUpdatePage":
                        NavigateToUpdatePage();
                        break;

                    case "MainSettingsPage":
                        NavigateToSettingsPage();
                        break;

                    case "MainHomePage":
                        NavigateToHomePage();
                        break;

                    case "MainHelpPage":
                        NavigateToHelpPage();
                        break;

                    // Locks the window and drops its top-most state until NavigateToUpdatePage
                    // clears the flag and sets IsEnabled to true again.
                    case "MainPageProcessStarted":
                        IsEnabled = false;
                        IsTopMost = false;
                        _isMainPageProcessStarted = true;
                        break;

                    case "MainPageCheckGeneralError":
                        ProcessMainPageGeneralError();
                        break;
                }
            });
        }

        /// <summary>
        /// Whitespace-only text counts as no error.
        /// </summary>
        public bool IsGeneralError()
        {
            return !String.IsNullOrWhiteSpace(_generalError);
        }

        /// <summary>
        /// True only when the cached How To view exists and is the one shown.
        /// </summary>
        private bool HowToViewVisible()
        {
            return _sideBarViews.TryGetValue("HowTo", out var howToView) &&
                   ReferenceEquals(CurrentView, howToView);
        }

        /// <summary>
        /// The Help page is cached under its own key, separate from HomeTabs, even though both are
        /// built from the home tab set.
        /// </summary>
        private void NavigateToHelpPage()
        {
            if (!CanCloseActiveView()) return;
            if (!_sideBarViews.ContainsKey("Help"))
                _sideBarViews["Help"] = new MainTabView(TabViewsInitializer.GetHomeTabs());
            CurrentView = _sideBarViews["Help"];
            IsLoading = false;
            RefreshGeneralError();
        }

        private void NavigateToHomePage()
        {
            if (!CanCloseActiveView()) return;
            if (!_sideBarViews.ContainsKey("HomeTabs"))
                _sideBarViews["HomeTabs"] = new MainTabView(TabViewsInitializer.GetHomeTabs());
            CurrentView = _sideBarViews["HomeTabs"];
            IsLoading = false;
            RefreshGeneralError();
        }

        /// <summary>
        /// Unlike the home and help pages, this does not re-apply the general error.
        /// </summary>
        private void NavigateToSettingsPage()
        {
            if (!CanCloseActiveView()) return;
            if (!_sideBarViews.ContainsKey("Settings"))
                _sideBarViews["Settings"] = new MainTabView(TabViewsInitializer.GetSettingsTabs());
            CurrentView = _sideBarViews["Settings"];
            AutomaticUpdateViewModel.Instance?.Refresh();
            IsLoading = false;
        }

        private void NavigateToUpdatePage()
        {
            if (!CanCloseActiveView()) return;
            // The view is replaced on every call, so the update tabs are rebuilt each time this
            // page is shown.
            _sideBarViews["Updates"] = new MainTabView(TabViewsInitializer.GetUpdateTabs());
            CurrentView = _sideBarViews["Updates"];
            IsLoading = false;
            IsEnabled = true;
            _isMainPageProcessStarted = false;
        }

        private void NavigateToHowToPage()
        {
            if (!CanCloseActiveView()) return;
            // HowToView gets its own new HowToViewModel, not the instance held in
            // SideBarViewModels.
            if (!_sideBarViews.ContainsKey("HowTo"))
                _sideBarViews["HowTo"] = new HowToView
                {
                    DataContext = new HowToViewModel()
                };
            CurrentView = _sideBarViews["HowTo"];
            IsLoading = false;
        }

        /// <summary>
        /// Reassigning the same text re-runs the setter, which recomputes both visibilities for the
        /// current view.
        /// </summary>
        private void RefreshGeneralError()
        {
            GeneralError = _generalError;
        }

        /// <summary>
        /// The three checks run in order, and each later failure overwrites the earlier texts. When
        /// the serial number, the connection and the service plan all fail, the serial-number
        /// message is the one shown and sent. When every check passes, nothing changes: an earlier
        /// error is not cleared and IsLoading keeps its value.
        /// </summary>
        private void ProcessMainPageGeneralError()
        {
            string errorMsg = string.Empty;
            if (!CoreUpdateManagerProxy.Inst.OfficeHasCsp)
            {
                errorMsg = "An active Service Plan cannot be verified. Please contact Support: https://www.vendor-support.example/support/contact.";
                GeneralError = "An active service plan cannot be verified.";
                GeneralErrorPart2 = "Please";
                IsLoading = false;
            }
            if (!CoreUpdateManagerProxy.Inst.HasInternetConnection)
            {
                IsLoading = false;
                errorMsg = "Unable to connect to the Pelnero update service. Check your internet connection.  If this problem persists contact Support: https://www.vendor-support.example/support/contact.";
                GeneralError = "Unable to connect to the Pelnero update service. Check your internet connection.";
                GeneralErrorPart2 = "If this problem persists";
            }
            if (!CoreUpdateManagerProxy.Inst.ValidSerialNumber)
            {
                IsLoading = false;
                errorMsg = "Unable to verify the Pelnero serial number. If this problem persists contact Support: https://www.vendor-support.example/support/contact.";
                GeneralError = " Unable to verify the Pelnero serial number.";
                GeneralErrorPart2 = "If this problem persists";
            }
            // The long message goes to the "Notifier" endpoint only when at least one check
            // failed.
            if (!string.IsNullOrEmpty(errorMsg))
            {
                var textMsgEnvelope = new PcMessageEnvelope("UpdateManager", "Notifier",
                    new TextMessage(errorMsg), typeof(TextMessage));
                MessageManager.Inst.Send(textMsgEnvelope);
            }
        }

        /// <summary>
        /// Only a view whose DataContext is a MainTabViewModel can refuse. The How To view, an
        /// empty CurrentView or any other context always allows the switch.
        /// </summary>
        private bool CanCloseActiveView()
        {
            var canClose = true;
            if (CurrentView?.DataContext is MainTabViewModel activeViewModel)
            {
                canClose = activeViewModel.CanClose();
            }

            return canClose;
        }

        /// <summary>
        /// Receives the window's CancelEventArgs through WindowClosingCommand. Setting Cancel is
        /// the only way to keep the window open.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (_isMainPageProcessStarted)
            {//one of process started in main page not finished cannot close the app
                // The notice is shown through the current thread's dispatcher before the close is
                // cancelled.
                Dispatcher.CurrentDispatcher.Invoke(() => MessageBox.Show("Update Manager is processing your update. Please wait."));
                e.Cancel = true;
                return;
            }
            if (!CanCloseActiveView())
            {
                e.Cancel = true;
                return;
            }


            // From here on the app shuts down. The proxy is closed, then the message manager is
            // disposed, then the process ends with code 0. Because of that, the caller never
            // returns to a normal window close.
            this.TraceLog("Exit Updater App");
            CoreUpdateManagerProxy.Inst.Close();
            MessageManager.Inst.Dispose();
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Handles only the three sidebar titles "Updates", "Settings" and "How To". Note the space
        /// in "How To", while the cache key is "HowTo".
        /// </summary>
        private void CurrentChanged(object sender, EventArgs e)
        {
            if (!(CollectionViewSource.GetDefaultView(SideBarViewModels).CurrentItem is ISideBarViewModel viewModel))
                return;
            if (viewModel.Title == "Updates")
            {
                // Dictionary keys are unique, so the count is 0 or 1. Selecting Updates navigates
                // only after an Updates view has already been built by the "MainUpdatePage"
                // command.
                if (_sideBarViews.Keys.Count(c => c == viewModel.Title) == 1)
                    NavigateToUpdatePage();
            }
            else if (viewModel.Title == "Settings")
            {
                NavigateToSettingsPage();
            }
            else if (viewModel.Title == "How To")
            {
                NavigateToHowToPage();
            }
        }
    }
}
