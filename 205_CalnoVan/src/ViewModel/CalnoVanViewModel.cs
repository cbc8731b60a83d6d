/*
 * Drives the setup wizard: the constructor checks permissions, picks the region and mode, builds
 * the page list and opens a start page. Every page change goes through ChangePage, which asks the
 * leaving page's view model to save and hands it the shared PelneroSetupModel, then loads the
 * entering page from that same model and marks it visited. Visited flags, the output file reported
 * by the last page and the sending state of the preview page decide which navigation, finish and
 * exit actions are available. Trial mode, held in SQLiteHelper.TrialMode, chooses between the full
 * database page list and a single workstation page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CalnoVan.BaseClasses;
using CalnoVan.Model;
using CalnoVan.ViewModel.BasicModels;
using Rallato.Common;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.PORep;
using Rallato.Shared;
using Rallato.Shared.DswInfrastructure;
using Rallato.Shared.Nondb;
using Manager = Rallato.Persist.Core.Manager;

namespace CalnoVan.ViewModel
{
    public class CalnoVanViewModel : BindableBase
    {
        private const byte TRIAL_MODE_NOTE_TYPE = 68;

        [DllImport("OfficeDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int OFFICE_CheckPermissions();
        [DllImport("ApptbookDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool APPTBOOK_Initialize();

        /// <summary>
        /// Persistent mapping onto the fullnotes table with NoteType fixed to 68; it declares no
        /// members of its own.
        /// </summary>
        [TableMapping("fullnotes")]
        [ConstantColumnParameter("NoteType", TRIAL_MODE_NOTE_TYPE)]
        public class TrialModePointer : Persistent
        {
        
        }

        #region Variables
        private bool m_isOnLastPage;
        private bool m_isOnStartPage;
        private UserControl m_currentPage;
        private ObservableCollection<UserControl> m_pages = new ObservableCollection<UserControl>();
        private PelneroSetupModel m_pelneroSetupModel;
        private EBusinessRuleRegion m_iCountry;
        private Visibility m_modeVisibility;
        private Visibility m_nextButtonVisibility;
        /// <summary>
        /// Order matters: SetCountryCode and CheckServerAndSetMode must run before
        /// AddPagesToWizard, because the page list reads m_iCountry, m_modeVisibility and
        /// TrialMode. CheckServerAndSetMode also creates the setup model that the first ChangePage
        /// passes to LoadData, and CheckPermissions may end the process before any page exists.
        /// </summary>
        public CalnoVanViewModel()
        {
            //start ApptbookDLL
            APPTBOOK_Initialize();
            CheckPermissions();
            SetCountryCode();
            CheckServerAndSetMode();
            AddPagesToWizard();
            NavigateToStartupPage();
            ValidatePerscriptionsAccess();
        }

        private void ValidatePerscriptionsAccess()
        {
            // Runs a select on admin.rxrec and discards the rows; a failing query is only written
            // to the console, so construction still finishes. The connection is created in the
            // using, outside the try, so an exception there is not caught here.
            using (Connection conn = new Manager().CreateConnection()) try
            {
                string strRxrec = "select * from admin.rxrec  ";

                conn.ExecuteSQLQuerySelect(strRxrec);

            }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to pull perscriptions : "+ ex.Message);
            }
        }
        #endregion
        #region Properties

        public bool IsOnLastPage
        {
            get { return m_isOnLastPage; }
            set
            {
                m_isOnLastPage = value;
                RaisePropertyChanged("IsOnLastPage");
            }
        }

        public bool IsOnStartPage
        {
            get { return m_isOnStartPage; }
            set
            {
                m_isOnStartPage = value;
                RaisePropertyChanged("IsOnStartPage");
            }
        }

        public UserControl CurrentPage
        {
            get { return m_currentPage; }
            // Setting goes through ChangePage rather than the field, so the old page saves first
            // and a refused save leaves the current page unchanged.
            set { ChangePage(m_currentPage, value); }
        }

        public ObservableCollection<UserControl> Pages
        {
            get { return m_pages; }
            set
            {
                m_pages = value;
                RaisePropertyChanged("Pages");
            }
        }

        public PelneroSetupModel PelneroSetupModel
        {
            get { return m_pelneroSetupModel; }
        }

        #endregion
        #region Properties Commands

        /// <summary>
        /// A new RelayCommand is built on each read; CanMoveToPreviousPage disables it on the first
        /// page.
        /// </summary>
        public ICommand MovePreviousCommand
        {
            get { return new RelayCommand(MoveToPreviousPage, CanMoveToPreviousPage); }
        }

        public ICommand MoveNextCommand
        {
            get { return new RelayCommand(MoveToNextPage, CanMoveToNextPage); }
        }

        public ICommand SendFileCommand
        {
            get { return new RelayCommand(FinishFileCommand, IsOnPreviewPage); }
        }

        /// <summary>
        /// The cast relies on IsOnPreviewPage, which enables this command only on the preview page;
        /// the callback lets the preview view model refresh FinishButtonEnabled.
        /// </summary>
        private void FinishFileCommand()
        {
            var viewModel = CurrentPage.DataContext as PreviewPageViewModel;
            viewModel.SendFileCommandImpl(() => RaisePropertyChanged("FinishButtonEnabled"));
        }

        private bool IsOnPreviewPage()
        {
            return CurrentPage is View.PreviewPage;
        }

        public ICommand CancelCommand
        {
            get { return new RelayCommand(Cancel); }
        }

        public ICommand ExitCommand
        {
            get { return new RelayCommand(Exit); }
        }

        #endregion
        #region Logic

        /// <summary>
        /// Index of CurrentPage in Pages, or -1 before any page is shown; navigation adds or
        /// subtracts one from it.
        /// </summary>
        public int CurrentPageIndex
        {
            get { return CurrentPage != null ? Pages.IndexOf(CurrentPage) : -1; }
        }

        public Visibility NextButtonVisibility
        {
            get { return m_nextButtonVisibility; }
            // FinishButtonVisibility is derived from this value, so both notifications are raised.
            set
            {
                m_nextButtonVisibility = value;
                RaisePropertyChanged("NextButtonVisibility");
                RaisePropertyChanged("FinishButtonVisibility");
            }
        }

        public Visibility FinishButtonVisibility
        {
            get { return (NextButtonVisibility == Visibility.Collapsed) ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// A page whose DataContext is not a PageViewModelBase counts as not visited and keeps this
        /// false; an empty page list yields true.
        /// </summary>
        public bool AllPagesVisited
        {
            get { return Pages.All(x => (x.DataContext as PageViewModelBase)?.WasVisited ?? false); }
        }
        public bool AllPagesNotVisited
        {
            get { return !AllPagesVisited; }
        }

        /// <summary>
        /// Finish stays disabled once the last page reports an existing output file, even after
        /// every page was visited.
        /// </summary>
        public bool FinishButtonEnabled
        {
            get { return AllPagesVisited && !SettingsFileExists(); }
        }
        public string FinishButtonToolTip
        {
            get { return !SettingsFileExists() ? "Please review all sections to proceed" : "Settings already saved"; }
        }

        /// <summary>
        /// Does nothing while the preview page is sending. When called from CheckPermissions no
        /// page is current yet, so IsOnPreviewPage is false and the process ends with code 0.
        /// </summary>
        public void Exit()
        {
            if (IsOnPreviewPage() && (CurrentPage.DataContext as PreviewPageViewModel).IsSending)
                return;

            Environment.Exit(0);
        }

        private void Cancel()
        {
            NavigateToFirstPage();
        }
        #endregion
        #region private methods

        /// <summary>
        /// Central page switch. The leaving page must save successfully before SetupData copies its
        /// values into the shared setup model; the button and position flags are then updated and
        /// CurrentPage raised before the entering page loads from the same model and is marked
        /// visited.
        /// </summary>
        private void ChangePage(UserControl oldPage, UserControl newPage)
        {
            // A null target is ignored and the current page stays.
            if (newPage == null)
                return;

            var oldPageViewModel = oldPage?.DataContext as PageViewModelBase;
            if (oldPageViewModel != null)
            {
                if (!oldPageViewModel.SaveData())
                {
                    // m_currentPage was not changed, so re-raising lets a bound view return to the
                    // page that refused to save.
                    RaisePropertyChanged("CurrentPage");
                    return;
                }
                oldPageViewModel.SetupData(m_pelneroSetupModel);
            }

            NextButtonVisibility = newPage is View.PreviewPage? Visibility.Collapsed: Visibility.Visible;
            m_currentPage = newPage;
            // Last page: the preview page in trial mode, the single workstation page otherwise;
            // the direct processing page counts as last only outside trial mode.
            IsOnLastPage = CurrentPage is View.PreviewPage ||
                             CurrentPage is View.WorkstationConfigurationPageView ||
                            (!SQLiteHelper.TrialMode && CurrentPage is View.LedgerDirectProcessingOptionsSetupPageView);
            IsOnStartPage = CurrentPage is View.PracticeInfoView || CurrentPage is View.WorkstationConfigurationPageView;
            RaisePropertyChanged("CurrentPage");

            var newPageViewModel = newPage.DataContext as PageViewModelBase;
            if (newPageViewModel != null)
            {
                newPageViewModel.LoadData(m_pelneroSetupModel);
                PageVisited(newPageViewModel);
            }
        }

        /// <summary>
        /// Raises every property derived from the visited flags so the finish button state and
        /// tooltip refresh.
        /// </summary>
        private void PageVisited(PageViewModelBase newPageViewModel)
        {
            newPageViewModel.WasVisited = true;
            RaisePropertyChanged("AllPagesVisited");
            RaisePropertyChanged("AllPagesNotVisited");
            RaisePropertyChanged("FinishButtonEnabled");
            RaisePropertyChanged("FinishButtonToolTip");
        }

        /// <summary>
        /// Example: from index 3 this shows Pages[4]; on the last page CanMoveToNextPage is false
        /// and nothing happens.
        /// </summary>
        private void MoveToNextPage()
        {
            if (CanMoveToNextPage())
            {
                var newPage = Pages[CurrentPageIndex + 1];
                ChangePage(CurrentPage, newPage);
            }
        }

        private void MoveToPreviousPage()
        {
            if (CanMoveToPreviousPage())
            {
                var newPage = Pages[CurrentPageIndex - 1];
                ChangePage(CurrentPage, newPage);
            }
        }

        private bool CanMoveToNextPage()
        {
            if (CurrentPage == null)
            {
                return false;
            }
            return !IsOnLastPage;
        }

        /// <summary>
        /// Trial mode gets the full database page list; otherwise the wizard has only the
        /// workstation configuration page.
        /// </summary>
        private void AddPagesToWizard()
        {
            if (SQLiteHelper.TrialMode)
                AddDataBasePages();
            else
                AddRegistryPages();
        }

        /// <summary>
        /// List order is navigation order, and PreviewPage must stay last because GetLastPage and
        /// NavigateToPreviewPage take the final entry. Canada skips the billing provider page,
        /// giving 23 pages instead of 24.
        /// </summary>
        private void AddDataBasePages()
        {
            Pages.Add(new View.PracticeInfoView());
            Pages.Add(new View.PracticeAppointmentSetupPageView());
            Pages.Add(new View.OperatoryPageView(m_modeVisibility));
            Pages.Add(new View.ProviderPageView(m_modeVisibility));
            Pages.Add(new View.StaffPageView(m_modeVisibility));
            Pages.Add(new View.PracticeDefaultsPageView());
            Pages.Add(new View.ClaimProvidersPageView(m_iCountry));
            if(m_iCountry != EBusinessRuleRegion.Canada)
                Pages.Add(new View.BillingProviderInfoPageView());
            Pages.Add(new View.PreferencesGeneralPageView());
            Pages.Add(new View.PreferencesPrintSetupPageView());
            Pages.Add(new View.PracticeDefinitionsPageView());
            Pages.Add(new View.ContinuingCarePageView());
            Pages.Add(new View.ContinuingCareSetupPageView());
            Pages.Add(new View.MultiCodeSetupPageView());
            Pages.Add(new View.AutoChartNumberSetupView());
            Pages.Add(new View.AppointmentBookViewsPageView());
            Pages.Add(new View.FlipTabSetupPageView());
            Pages.Add(new View.LedgerColorsSetupPageView());
            Pages.Add(new View.LedgerPrePaymentOptionsSetupView());
            Pages.Add(new View.InsurancePaymentSetupPageView());
            Pages.Add(new View.DiscountOptionsSetupPageView());
            Pages.Add(new View.LedgerFastCheckoutOptionsSetupPageView());
            Pages.Add(new View.LedgerDirectProcessingOptionsSetupPageView());
            Pages.Add(new View.PreviewPage());
        }

        private void AddRegistryPages()
        {
            Pages.Add(new View.WorkstationConfigurationPageView());
        }

        /// <summary>
        /// In trial mode with an existing output file the wizard opens directly on the preview
        /// page; otherwise on the first page.
        /// </summary>
        private void NavigateToStartupPage()
        {
            if (SQLiteHelper.TrialMode && SettingsFileExists())
                NavigateToPreviewPage();
            else
                NavigateToFirstPage();
        }

        /// <summary>
        /// Requires at least one page; Pages[0] throws on an empty list.
        /// </summary>
        private void NavigateToFirstPage()
        {
            var firstPage = Pages[0];
            CurrentPage = firstPage;
        }

        private bool CanMoveToPreviousPage()
        {
            return CurrentPageIndex > 0;
        }

        /// <summary>
        /// Passed to the operatory, provider and staff views when they are built.
        /// </summary>
        private void SetMode(bool isTrialMode)
        {
            if (isTrialMode)
            {
                m_modeVisibility = Visibility.Visible;
            }
            else
            {
                m_modeVisibility = Visibility.Collapsed;
            }
        }

       /// <summary>
       /// Trial mode is possible only when the NodeType setting contains SERVER in any case, e.g.
       /// "Server" or "FileServer", and then follows LoadConversionSettings; any other or empty
       /// value forces it off. The setup model is created after the mode is set.
       /// </summary>
       private void CheckServerAndSetMode()
        {
            var val = Convert.ToString(RegFuncs.ReadAppSettings("General", "NodeType", "", true));
            if (!string.IsNullOrEmpty(val) && val.ToUpperInvariant().Contains("SERVER"))
            {
                SQLiteHelper.TrialMode = GlobalData.LoadConversionSettings();
            }
            else
            {
                SQLiteHelper.TrialMode = false;
            }
            SetMode(SQLiteHelper.TrialMode);
            m_pelneroSetupModel = new PelneroSetupModel();
        }

        private void SetCountryCode()
        {
            m_iCountry = BussinessRegionGetter.BusinessRuleRegion;
        }
        /// <summary>
        /// Ends the process when the native permission check returns less than 1.
        /// </summary>
        private void CheckPermissions()
        {
            if (OFFICE_CheckPermissions() < 1)
            {
                Exit();
            }
        }

        /// <summary>
        /// The result is false unless the last page's DataContext is a PreviewPageViewModel that
        /// reports an existing output file.
        /// </summary>
        private bool SettingsFileExists()
        {
            return OutputFileExists(GetLastPage());
        }

        private UserControl GetLastPage()
        {
            return Pages[Pages.Count - 1];
        }
        private bool OutputFileExists(UserControl previewPage)
        {
            var previewPageVm = previewPage.DataContext as PreviewPageViewModel;
            return previewPageVm != null && previewPageVm.OutputFileExists();
        }
        /// <summary>
        /// At startup CurrentPage is still null, so ChangePage skips the save step and only loads
        /// the preview page.
        /// </summary>
        private void NavigateToPreviewPage()
        {
            ChangePage(CurrentPage, Pages[Pages.Count - 1]);
        }
        #endregion
    }
}
