/*
 * Wraps an UpdateItem with a hyperlink through which the user can gain admin utilities permission
 * before installing. InitAdminUtilitiesHyperLink reads the shared MainWindowViewModel.Instance:
 * when passwords are enabled but the permission is missing, it shows the link and disables
 * install; otherwise it hides the link and enables install. Running the link's command rechecks
 * rights through the core proxy, then either starts a log-in or reruns that check.
 */
using System.Windows;
using System.Windows.Input;
using RelayCommand = Rallato.Controls.WPF.MVVM.RelayCommand;
using Rallato.Updater.Core.Proxy;

namespace UpdateManager.Shell.ViewModel
{
    public class UpdateItemViewModel : UpdateItem
    {
        private ICommand _switchToAdminUtilitiesPermissionCommand;
        private PelneroHyperlinkViewModel _switchToAdminUtilUserHyperLinkViewModel;

        public UpdateItemViewModel()
        {
		}

        /// <summary>
        /// Only this constructor sets up the hyperlink; after the parameterless one the link stays
        /// null until Refresh or InitAdminUtilitiesHyperLink is called.
        /// </summary>
        public UpdateItemViewModel(UpdateItem updateItem)
            :base(updateItem)
        {
			InitAdminUtilitiesHyperLink();
        }

        public ICommand SwitchToAdminUtilitiesPermissionCommand
        {
            get
            {
                // Created once on first read and reused afterwards, so the hyperlink's Command is
                // the same instance.
                return _switchToAdminUtilitiesPermissionCommand ??
                       (_switchToAdminUtilitiesPermissionCommand = new RelayCommand(SwitchToAdminUtilitiesPermissionExecute));
            }
        }

        public PelneroHyperlinkViewModel SwitchToAdminUtilUserHyperLinkViewModel
        {
            get
            {
                return _switchToAdminUtilUserHyperLinkViewModel;
            }
            set
            {
                _switchToAdminUtilUserHyperLinkViewModel = value;
                RaisePropertyChanged("SwitchToAdminUtilUserHyperLinkViewModel");
            }
        }

        public void Refresh()
        {
            InitAdminUtilitiesHyperLink();
            // Passing null signals that every property may have changed, so bindings re-read all
            // values.
            RaisePropertyChanged(null);
        }

        public void InitAdminUtilitiesHyperLink()
        {
            if (SwitchToAdminUtilUserHyperLinkViewModel == null)
            {
                SwitchToAdminUtilUserHyperLinkViewModel = new PelneroHyperlinkViewModel
                {
                    UrlLabel = MainWindowViewModel.Instance.PermissionLinkLabel,
                    Command = SwitchToAdminUtilitiesPermissionCommand
                };
            }
            // Resets to the permitted state on every call, so a state that no longer applies is
            // overwritten.
            SwitchToAdminUtilUserHyperLinkViewModel.Visibility = Visibility.Collapsed;
            IsInstallEnabled = true;

            if (MainWindowViewModel.Instance.ArePasswordsEnabled &&
                !MainWindowViewModel.Instance.HasAdminUtilitiesPermission)
            {
                SwitchToAdminUtilUserHyperLinkViewModel.Visibility = Visibility.Visible;
                IsInstallEnabled = false;
            }
        }

        /// <summary>
        /// Execute method for SwitchToAdminUtilitiesPermissionCommand
        /// </summary>
        /// <param name="obj">Command parameter</param>
        private void SwitchToAdminUtilitiesPermissionExecute(object obj)
        {
            // Captured before the rights check; an empty user id means a log-in is started instead
            // of only re-evaluating the link.
            bool hasnotPreviouslyLogged = string.IsNullOrWhiteSpace(MainWindowViewModel.Instance.UserId);
            MainWindowViewModel.Instance.HasAdminUtilitiesPermission = CoreUpdateManagerProxy.Inst.CheckRights();
            if (hasnotPreviouslyLogged)
            {
                MainWindowViewModel.Instance.OnLogIn();
            }
            else
            {
                InitAdminUtilitiesHyperLink();
            }
        }
    }
}
