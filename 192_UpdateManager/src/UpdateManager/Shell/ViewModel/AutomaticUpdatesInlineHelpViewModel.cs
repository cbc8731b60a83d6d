/*
 * Drives a five-page image walkthrough in a WPF window. It keeps a 1-based page number that Back,
 * Next and SetCurrent move within 1..5, and read-only properties map that number to the shown
 * image and to which buttons are visible. After each move, one helper raises change notifications
 * for every derived property so the bindings refresh together. A separate property reads and
 * writes a "don't show on startup" flag as "1" or "0" through a registry helper resolved from the
 * updater's IoC container. Close shuts the window given to the second constructor, if there is
 * one.
 */
namespace UpdateManager.Shell.ViewModel
{
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    using RelayCommand = Rallato.Controls.WPF.MVVM.RelayCommand;
    using Rallato.Updater.Core.Proxy;
    using Rallato.Updater.Interfaces;

    using global::UpdateManager.Shell.ViewModel.BaseClasses;

    using Microsoft.Win32;

    /// <summary>
    /// AutomaticUpdatesInlineHelpViewModel
    /// </summary>
    public class AutomaticUpdatesInlineHelpViewModel : BaseViewModel
    {
        /// <summary>
        /// Null when the parameterless constructor is used; CloseCommandExecute then does nothing.
        /// </summary>
        private readonly Window bindedWindow;
        private readonly IRegistryHelper _registryHelper;

        #region Fields

        private ICommand _backCommand;
        private ICommand _nextCommand;
        private ICommand _closeCommand;
        private ICommand _setCurrentCommand;

        /// <summary>
        /// Page numbers run 1..5 rather than 0..4, so CurrentScreen subtracts one: page 5 reads
        /// screensList[4].
        /// </summary>
        private int currentImageIndex = 1;
        /// <summary>
        /// Filled only outside design mode; in the designer it stays null.
        /// </summary>
        private readonly BitmapImage[] screensList;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AutomaticUpdatesInlineHelpViewModel"/> class.
        /// </summary>
        public AutomaticUpdatesInlineHelpViewModel()
        {
            // In the designer, services are not resolved and images are not loaded, so both the
            // registry helper and the image array stay null there.
            if (!IsDesignMode)
            {
                this._registryHelper = CoreUpdateManagerProxy.Inst.InfoObj.IocContainer.ResolveRegistryHelper();

                // Array order is page order: page n shows element n-1. The five entries match the
                // literal 5 used by the navigation checks below.
                this.screensList = new []
                {
                    new BitmapImage(new System.Uri("../../Resources/Images/automaticUpdates_walkThrough_01.png", System.UriKind.Relative)),
                    new BitmapImage(new System.Uri("../../Resources/Images/automaticUpdates_walkThrough_02.png", System.UriKind.Relative)),
                    new BitmapImage(new System.Uri("../../Resources/Images/automaticUpdates_walkThrough_03.png", System.UriKind.Relative)),
                    new BitmapImage(new System.Uri("../../Resources/Images/automaticUpdates_walkThrough_04.png", System.UriKind.Relative)),
                    new BitmapImage(new System.Uri("../../Resources/Images/automaticUpdates_walkThrough_05.png", System.UriKind.Relative))
                };
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutomaticUpdatesInlineHelpViewModel" /> class.
        /// </summary>
        /// <param name="window">
        /// The window.
        /// </param>
        public AutomaticUpdatesInlineHelpViewModel(Window window)
            : this()
        {
            // Runs after the parameterless constructor through this(), so the helper and images
            // are already set up.
            this.bindedWindow = window;
        }

        #region Commands

        /// <summary>
        /// Gets the back command.
        /// </summary>
        public ICommand BackCommand
        {
            get
            {
                // Created once and cached; the CanExecute delegate disables Back on page 1.
                return this._backCommand
                       ?? (this._backCommand =
                           new RelayCommand(this.BackCommandExecute, this.CanBackCommandExecute));
            }
        }

        /// <summary>
        /// Gets the next command.
        /// </summary>
        public ICommand NextCommand
        {
            get
            {
                // Cached like BackCommand; the CanExecute delegate disables Next on page 5.
                return this._nextCommand
                       ?? (this._nextCommand =
                           new RelayCommand(this.NextCommandExecute, this.CanNextCommandExecute));
            }
        }

        /// <summary>
        /// Gets the close command.
        /// </summary>
        public ICommand CloseCommand
        {
            // Built without a CanExecute delegate; whether the button is shown depends on
            // IsCloseButtonVisible.
            get { return this._closeCommand ?? (this._closeCommand = new RelayCommand(this.CloseCommandExecute)); }
        }

        /// <summary>
        /// Gets the set current command.
        /// </summary>
        public ICommand SetCurrentCommand
        {
            get
            {
                return this._setCurrentCommand
                       ?? (this._setCurrentCommand = new RelayCommand(this.SetCurrentCommandExecute));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the current screen.
        /// </summary>
        public BitmapImage CurrentScreen
        {
            get { return this.screensList[this.currentImageIndex - 1]; }
        }

        /// <summary>
        /// Gets the current index of the screen.
        /// </summary>
        public int CurrenScreenIndex
        {
            get { return this.currentImageIndex; }
        }

        /// <summary>
        /// Represents a visibility state of the back button.
        /// </summary>
        public bool IsBackButtonVisible
        {
            // Page 1 hides Back, page 5 hides Next and shows Close, and pages 2 to 4 show both
            // Back and Next.
            get { return this.currentImageIndex > 1; }
        }

        /// <summary>
        /// Represents a visibility state of the next button.
        /// </summary>
        public bool IsNextButtonVisible
        {
            get { return this.currentImageIndex < 5; }
        }

        /// <summary>
        /// Represents a visibility state of the close button.
        /// </summary>
        public bool IsCloseButtonVisible
        {
            get { return this.currentImageIndex == 5; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [dont show automatic updates help on startup].
        /// </summary>
        public bool DontShowAutomaticUpdatesHelpOnStartup
        {
            get
            {
                // A missing value falls back to "0", and only the exact string "1" counts as true.
                return this._registryHelper.GetProductRegistryValue("Install", "DontShowAutomaticUpdatesHelpOnStartup", "0") == "1";
            }

            set
            {
                // Writes under the LocalMachine hive, storing the same "1"/"0" encoding the getter
                // reads.
                this._registryHelper.SetProductRegistryObject(Registry.LocalMachine, "Install", "DontShowAutomaticUpdatesHelpOnStartup", value ? "1" : "0");
            }
        }

        #endregion

        #region Command execution handling

        private void BackCommandExecute(object obj)
        {
            // Decrements, then clamps. On page 1 the index stays 1, but notifications are still
            // raised.
            this.currentImageIndex--;

            if (this.currentImageIndex < 1)
            {
                this.currentImageIndex = 1;
            }

            this.RaiseNavigationPropertiesChanaged();
        }

        private bool CanBackCommandExecute(object obj)
        {
            return this.currentImageIndex > 1;
        }

        private void NextCommandExecute(object obj)
        {
            // Increments, then clamps. From page 5 the index stays at 5.
            this.currentImageIndex++;

            if (this.currentImageIndex > 5)
            {
                this.currentImageIndex = 5;
            }

            this.RaiseNavigationPropertiesChanaged();
        }

        private bool CanNextCommandExecute(object obj)
        {
            return this.currentImageIndex < 5;
        }

        private void CloseCommandExecute(object obj)
        {
            if (this.bindedWindow != null)
            {
                this.bindedWindow.Close();
            }
        }

        private void SetCurrentCommandExecute(object obj)
        {
            try
            {
                // The command parameter may arrive as a string from XAML, such as "3", which
                // converts to 3. A null parameter converts to 0 and is rejected by the range
                // check. Text such as "abc" throws, and the empty catch leaves the page unchanged.
                int newIndex = System.Convert.ToInt32(obj);

                // Only 1 to 5 are accepted; out-of-range values are ignored without raising
                // notifications.
                if (newIndex > 0 && newIndex < 6)
                {
                    this.currentImageIndex = newIndex;
                    this.RaiseNavigationPropertiesChanaged();
                }
            }
            catch
            {
            }
        }

        #endregion

        /// <summary>
        /// The strings must match the property names exactly as spelled, including
        /// CurrenScreenIndex, or bound controls will not refresh.
        /// </summary>
        private void RaiseNavigationPropertiesChanaged()
        {
            this.RaisePropertyChanged("CurrentScreen");
            this.RaisePropertyChanged("IsBackButtonVisible");
            this.RaisePropertyChanged("IsNextButtonVisible");
            this.RaisePropertyChanged("IsCloseButtonVisible");
            this.RaisePropertyChanged("CurrenScreenIndex");
        }
    }
}
