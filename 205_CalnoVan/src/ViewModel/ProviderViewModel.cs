/*
 * Provider page of the resource setup. It filters the setup model's Providers list to providers
 * and exposes commands that open native dialogs from OfficeDLL and ApptbookDLL, parented to the
 * main window, to create, edit, set up and schedule a provider. After each native call the
 * affected record is reloaded from its id, or a new record is added, so the grid shows what the
 * dialog saved. Four pseudo-tabs select either plain setup or a pending merge, id change or
 * provider-to-staff action, and the visibility properties switch the page layout per tab. In trial
 * mode SetupData runs the list's conversion and returns to the setup tab.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Rallato.PORep;
using CalnoVan.Model.Enum;
using Rallato.Common.Progress;
using CalnoVan.Model;
using System.Windows.Input;
using CalnoVan.BaseClasses;
using System.Windows.Controls;
using Rallato.Shared.DswInfrastructure;
using Rallato.Shared;
using System.Windows;
using System.Windows.Interop;
using CalnoVan.ViewModel.BasicModels;

namespace CalnoVan.ViewModel
{
    public class ProviderViewModel : ResourcePageViewModel<ProviderRecordDecorator>
    {
        private PelneroSetupModel _setupModel;
        [DllImport("OfficeDLL.dll", EntryPoint = "OFFICE_EditProvWrapper", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool OFFICE_EditProvWrapper(IntPtr hWnd, string provId, bool forWizard);

        /// <summary>
        /// Opens the native create dialog and writes the new provider id into provId; the bool
        /// return is marshalled as a single byte.
        /// </summary>
        [DllImport("OfficeDLL.dll", EntryPoint = "OFFICE_CreateProvWrapper", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool OFFICE_CreateProvWrapper(IntPtr hWnd, StringBuilder provId, bool forWizard);

        [DllImport("OfficeDLL.dll", EntryPoint = "OFFICE_InactivateProvWrapper", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int OFFICE_InactivateProvWrapper(IntPtr hWnd,  string provId, byte isInactive, StringBuilder replacement);

        /// <summary>
        /// Apptbook dialogs for a provider's setup and schedule; both return an int status.
        /// </summary>
        [DllImport("ApptbookDLL.dll", EntryPoint = "APPTBOOK_SetupProvWrapper", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int APPTBOOK_SetupProvWrapper(IntPtr hWnd, string provId);

        [DllImport("ApptbookDLL.dll", EntryPoint = "APPTBOOK_ScheduleProvWrapper", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int APPTBOOK_ScheduleProvWrapper(IntPtr hWnd, string provId);

        #region Команды

        /// <summary>
        /// Each read builds a new RelayCommand; setup, schedule and edit can always execute.
        /// </summary>
        public ICommand SetupCommand
        {
            get
            {
                return new RelayCommand(SetupProvider, () => { return true; });
            }
        }
        public ICommand ScheduleCommand
        {
            get
            {
                return new RelayCommand(ScheduleProvider, () => { return true; });
            }
        }

        public ICommand AddProviderCommand
        {
            get
            {
                return new RelayCommand(this.AddProvider);
            }
        }

        public ICommand EditCommand
        {
            get
            {
                return new RelayCommand(this.EditProvider, () => { return true; });
            }
        }
        #endregion

        #region Обработчики команд

        /// <summary>
        /// Opens the native setup dialog for the selected provider, parented to the main window,
        /// then reloads that record so changes made in the dialog appear in the grid; without a
        /// selection nothing happens.
        /// </summary>
        private void SetupProvider()
        {
            var windowHelper = new WindowInteropHelper(Application.Current.MainWindow);
            IntPtr handle = (IntPtr)windowHelper.Handle;
            // The selection is captured before the modal call so the reload targets the same
            // record even if SelectedItem changes meanwhile.
            var backUpObject = SelectedItem;
            if (backUpObject == null)
            {
                return;
            }
            APPTBOOK_SetupProvWrapper(handle, SelectedItem.ProviderId);
            backUpObject.Load<ProviderRecordDecorator>(backUpObject.ProviderId);
        }

        private void ScheduleProvider()
        {
            var windowHelper = new WindowInteropHelper(Application.Current.MainWindow);
            IntPtr handle = (IntPtr)windowHelper.Handle;
            var backUpObject = SelectedItem;
            if (backUpObject == null)
            {
                return;
            }
            APPTBOOK_ScheduleProvWrapper(handle, SelectedItem.ProviderId);
            backUpObject.Load<ProviderRecordDecorator>(backUpObject.ProviderId);
        }

        /// <summary>
        /// Opens the native create dialog. A non-empty id written back means a provider was
        /// created, and it is added with a SpecialChangesEntity whose OldId is its own id and which
        /// is tied to GridData.
        /// </summary>
        private void AddProvider()
        {
            var windowHelper = new WindowInteropHelper(Application.Current.MainWindow);
            IntPtr handle = (IntPtr)windowHelper.Handle;
            var strBuilder = new StringBuilder();

            OFFICE_CreateProvWrapper(handle, strBuilder, true);

            if (!string.IsNullOrEmpty(strBuilder.ToString()))
            {
                var newProvider =new ProviderRecordDecorator(strBuilder.ToString());
                newProvider.Extension = new SpecialChangesEntity(GridData) {Parent = newProvider, OldId = newProvider.ProviderId};
                GridData.Add(newProvider);
            }

            // Raised even when nothing was added, so bindings re-read the grid either way.
            RaisePropertyChanged("GridData");
        }
        
        private void EditProvider()
        {
            IntPtr handle = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            if (SelectedItem != null)
            {
                var selectedItem = SelectedItem;
                // Reload only when the dialog reports true; a false result leaves the record as it
                // was.
                bool result = OFFICE_EditProvWrapper(handle, SelectedItem.ProviderId, true);
                if (result)
                {
                    selectedItem.Load<ProviderRecordDecorator>(selectedItem.ProviderId);
                }
            }
        }
        #endregion Обработчики команд

        #region Свойства для привязки к визуализации

        /// <summary>
        /// Tab-dependent layout flags; they are re-read when RaiseVisibilityProperties fires from
        /// the CurrentFakeTab setter in trial mode.
        /// </summary>
        public Visibility SetupPageVisibility
        {
            get
            {
                if (CurrentFakeTab.Action == ChangesActionEnum.None)
                {
                    return Visibility.Visible;
                }
                return Visibility.Hidden;
            }
        }

        public Visibility ChangeIdPageVisibility
        {
            get
            {
                if (CurrentFakeTab.Action == ChangesActionEnum.ChangeProviderId)
                {
                    return Visibility.Visible;
                }
                return Visibility.Hidden;
            }
        }

        /// <summary>
        /// Показывать колонку "Кем заменить"/"Объединить с"
        /// </summary>
        public Visibility ReplacementColumnVisibility
        {
            get
            {
                // The replacement column serves both merging and provider-to-staff conversion;
                // only its caption differs.
                if (CurrentFakeTab.Action == ChangesActionEnum.MergeProviders || CurrentFakeTab.Action == ChangesActionEnum.ProviderToStaff )
                {
                    return Visibility.Visible;
                }
                return Visibility.Hidden;
            }
        }

        public string ReplacementColumnCaption
        {
            get   {
                if (CurrentFakeTab.Action == ChangesActionEnum.MergeProviders)
                {
                    return "Merge To";
                }
                return "Replacement";
            }
        }

        #endregion Свойства для привязки к визуализации

        public ProviderViewModel()
        {
            // Index 0 must stay the None (plain setup) tab, since the constructor and SetupData
            // both return to FakeTabCollection[0].
            FakeTabCollection.Add(new ActionPageModel() {Title = "Provider Setup", Action = ChangesActionEnum.None});
            FakeTabCollection.Add(new ActionPageModel() { Title = "Merge Providers", Action = ChangesActionEnum.MergeProviders, Help = "Select a provider by marking the checkbox, then select a Merge To provider. Only available providers are listed. All information for the checked provider will be changed to be for the Merge To provider in the live database. When a provider is merged there will be no information in the database associated with that provider." });
            FakeTabCollection.Add(new ActionPageModel() { Title = "Change Provider ID", Action = ChangesActionEnum.ChangeProviderId, Help = "Select a provider by marking the checkbox, then enter a new ID. The new ID cannot be the ID of any other provider or staff, and it cannot be the same as a New ID for any other provider or staff. The provider ID will be changed in the live database. Do not change the ID of a provider if you intend to merge the provider with another provider." });
            FakeTabCollection.Add(new ActionPageModel() { Title = "Change to Staff", Action = ChangesActionEnum.ProviderToStaff, Help = "Select a provider by marking the checkbox, then select a Replacement provider. Only available providers are listed. All information for the checked provider will be changed to be for the Replacement provider and the checked provider will become a staff member in the live database." });

            // GridData is still null here, so the setter does not touch the grid.
            CurrentFakeTab = FakeTabCollection[0];
        }

        public override void InitData(PelneroSetupModel setupModel)
        {
            _setupModel = setupModel;
            // The filter is set on the setup model's list itself before the view model adopts it
            // as GridData; StaffViewModel takes the same property with a Staff filter.
            setupModel.Providers.Filter = EResourceType.Provider;
            GridData = setupModel.Providers;
            base.InitData(setupModel);
        }

        public override void SetupData(PelneroSetupModel setupModel)
        {
            // Only in trial mode: the grid list performs its conversion and the page goes back to
            // the setup tab.
            if (!SQLiteHelper.TrialMode)
            {
                return;
            }
            GridData.DoConversion();
            CurrentFakeTab = FakeTabCollection[0];
        }

        /// <summary>
        /// Called from the CurrentFakeTab setter; GridData is re-notified too so the grid rebinds
        /// after a tab change.
        /// </summary>
        protected override void RaiseVisibilityProperties()
        {
            RaisePropertyChanged("SetupPageVisibility");
            RaisePropertyChanged("ChangeIdPageVisibility");
            RaisePropertyChanged("ReplacementColumnVisibility");
            RaisePropertyChanged("ReplacementColumnCaption");
            RaisePropertyChanged("GridData");
        }
    }
}
