using System.Windows.Input;
using Brivino.Gui.Mvvm;
using System.Drawing;

namespace Pelnero.BillingStatements.Education
{
    /// <summary>
    /// The ViewModel for the Notification Dialog.
    /// </summary>
    public class NotificationViewModel : BaseViewModel
    {
        private readonly NotificationModel model;
        private int currentPageIndex;
        private ICommand nextCommand;
        private ICommand previousCommand;
        private ICommand setDoNotShowCommand;

        /// <summary>
        /// Constructor for the notification view model.
        /// </summary>
        /// <param name="invoker">Class for invoking Invoke on the main thread.</param>
        /// <param name="model">An instance of the model that powers the ViewModel.</param>
        public NotificationViewModel(IInvoker invoker, NotificationModel model) : base(invoker)
        {
            this.model = model;
        }

        /// <summary>
        /// Sets which page we are currently on.
        /// </summary>
        public int CurrentPageIndex
        {
            get => currentPageIndex;
            set
            {
                // Without this early return, repeated sets would raise seven change events each
                // time.
                if (currentPageIndex == value)
                {
                    return;
                }

                currentPageIndex = value;
                // All derived properties read currentPageIndex, so each must be raised here or its
                // binding keeps a stale value.
                NotifyPropertyChanged(nameof(CurrentPageIndex));
                NotifyPropertyChanged(nameof(CurrentPageIndicatorImage));
                NotifyPropertyChanged(nameof(CurrentPageImage));
                NotifyPropertyChanged(nameof(NextButtonText));
                NotifyPropertyChanged(nameof(PreviousButtonEnabled));
                NotifyPropertyChanged(nameof(ShowCheckBox));
                NotifyPropertyChanged(nameof(ShowSettingsButton));

            }
        }

        /// <summary>
        /// Advances to the next page, limited to count of Pages in the model.
        /// </summary>
        public ICommand NextCommand
        {
            // Built lazily and cached, so every click goes through the same command instance.
            get => nextCommand ?? (nextCommand = CommandFactory.Make<IClosable>(AdvanceToNextPage));
        }

        /// <summary>
        /// Advances to the Previous page, first page being 0.
        /// </summary>
        public ICommand PreviousCommand => previousCommand ?? (previousCommand = CommandFactory.Make(AdvanceToPreviousPage));

        /// <summary>
        /// Whether the user can see the Previous page button. On the first page, only the Next button is visible.
        /// </summary>
        public bool PreviousButtonEnabled
        {
            get => currentPageIndex > 0;
        }

        /// <summary>
        /// Sets the text over the Next button depending on what page we are on.
        /// </summary>
        public string NextButtonText
        {
            get
            {
                if (OnFirstPage())
                {
                    return "See what's changed!";
                }

                return OnLastPage() ? "Close" : "Next";
            }
        }

        /// <summary>
        /// The Current page diagram to be displayed.
        /// </summary>
        public Image CurrentPageImage
        {
            // Reads the index without a bounds check; it stays valid only because Next stops at
            // the last page and Previous is hidden on the first.
            get => model.Pages[currentPageIndex];
        }

        /// <summary>
        /// The current page indicator dots under the diagram.
        /// </summary>
        public Image CurrentPageIndicatorImage
        {
            get => model.PageIndicators[currentPageIndex];
        }

        /// <summary>
        /// Show the Do Not Show Again checkbox or no. 
        /// </summary>
        public bool ShowCheckBox
        {
            get => ShowCheckBoxOverride() && OnLastPage();
        }

        /// <summary>
        /// Override to always show the checkbox,
        /// </summary>
        /// <returns>Whether to show the checkbox.</returns>
        public bool ShowCheckBoxOverride()
        {
            return model.ShowCheckBoxOverride;
        }

        /// <summary>
        /// Show the Settings button. Only on the Last Page.
        /// </summary>
        public bool ShowSettingsButton
        {
            get => OnLastPage();
        }

        // Closes the view if we are on the last page, else go to the next page.
        private void AdvanceToNextPage(IClosable view)
        {
            // On the last page the Next button reads "Close", and clicking it closes the view
            // instead of moving forward.
            if (OnLastPage())
            {
                view.CloseView();
                // Runs after CloseView, so the setting is saved only when the user leaves through
                // the last-page button.
                SaveHideWalkthroughSetting();

                return;
            }

            CurrentPageIndex++;
        }

        // Saves the hide walkthrough setting.
        private void SaveHideWalkthroughSetting()
        {
            // Saves only when the box was ticked and the checkbox was allowed, so a run that
            // forced the dialog never stores a hide choice.
            if (!model.ShowNotification && model.ShowCheckBoxOverride)
            {
                // Depends on the static Factory being set before the user reaches the last page.
                NotificationController.Factory.Make().HideWalkthrough();
            }
        }

        // Goes to the previous page.
        private void AdvanceToPreviousPage()
        {
            CurrentPageIndex--;
        }

        /// <summary>
        /// Sets the Do Not Show value.
        /// </summary>
        public ICommand SetDoNotShowCommand
        {
            get => setDoNotShowCommand ?? (setDoNotShowCommand = CommandFactory.Make<bool>(SetDoNotShow));
        }

        //  Saves the DoNotShow value to the model.
        private void SetDoNotShow(bool show)
        {
            // A checked box means "do not show", so it is stored as ShowNotification = false.
            model.ShowNotification = !show;
        }

        // Whether we are on the last page.
        private bool OnLastPage()
        {
            // With seven pages the last index is 6.
            return CurrentPageIndex == model.Pages.Count - 1;
        }

        // Whether we are on the first page.
        private bool OnFirstPage()
        {
            return currentPageIndex == 0;
        }
    }
}
