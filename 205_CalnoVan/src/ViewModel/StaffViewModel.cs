/*
 * Staff page counterpart of the provider page. It filters the setup model's Providers list to
 * staff and opens OfficeDLL dialogs, parented to the main window, to create, edit and toggle the
 * inactive state of a staff member, reloading or adding records afterwards. Its pseudo-tabs select
 * plain setup or a pending merge, id change or staff-to-provider action. In trial mode,
 * inactivating a staff member records the replacement returned by the dialog as a pending
 * InactivateStaff change, clears other rows' pending changes that point at that staff id, and
 * reruns the list's conversion through SetupData.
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
    public class StaffViewModel : ResourcePageViewModel<ProviderRecordDecorator>
    {
        private PelneroSetupModel _setupModel;
        /// <summary>
        /// Opens the native create dialog and writes the new staff id into staffId; the bool return
        /// is marshalled as one byte.
        /// </summary>
        [DllImport("OfficeDLL.dll", EntryPoint = "OFFICE_CreateStaffWrapper", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool  OFFICE_CreateStaffWrapper(IntPtr hWnd, StringBuilder staffId);

        [DllImport("OfficeDLL.dll", EntryPoint = "OFFICE_EditStaffWrapper", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool OFFICE_EditStaffWrapper(IntPtr hWnd, string staffId);

        /// <summary>
        /// isInactive is 1 to inactivate and 0 to reactivate; the dialog's replacement id is read
        /// from the StringBuilder afterwards.
        /// </summary>
        [DllImport("OfficeDLL.dll", EntryPoint = "OFFICE_InactivateStaffWrapper", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int OFFICE_InactivateStaffWrapper(IntPtr hWnd, string provId, byte isInactive, StringBuilder replacement);

        #region Команды
        
        /// <summary>
        /// Each read builds a new RelayCommand; edit and inactivate can always execute.
        /// </summary>
        public ICommand AddStaffCommand
        {
            get
            {
                return new RelayCommand(this.AddStaff);
            }
        }

        public ICommand EditCommand
        {
            get
            {
                return new RelayCommand(this.EditStaff, () => { return true; });
            }
        }

        public ICommand InactivateCommand
        {
            get
            {
                return new RelayCommand(this.InactivateStaff, () => { return true; });
            }
        }

        #endregion Команды

        #region Обработчики команд

        /// <summary>
        /// A non-empty id returned by the dialog means a staff member was created. It is added with
        /// a SpecialChangesEntity whose OldId is its own id and which is tied to GridData.
        /// </summary>
        private void AddStaff()
        {
            var windowHelper = new WindowInteropHelper(Application.Current.MainWindow);
            IntPtr handle = (IntPtr)windowHelper.Handle;
            var strBuilder = new StringBuilder();

            OFFICE_CreateStaffWrapper(handle, strBuilder);

            if (!string.IsNullOrEmpty(strBuilder.ToString()))
            {
                var newStaff = new ProviderRecordDecorator(strBuilder.ToString());
                newStaff.Extension = new SpecialChangesEntity(GridData) { OldId = newStaff.ProviderId, Parent = newStaff};
                
                GridData.Add(newStaff);
            }

            // Raised even when nothing was added.
            RaisePropertyChanged("GridData");
        }
        
        private void EditStaff()
        {
            IntPtr handle = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            if (SelectedItem != null)
            {                
                var selectedItem = SelectedItem;
                // The record is reloaded only when the dialog returns true.
                var result = OFFICE_EditStaffWrapper(handle, SelectedItem.ProviderId);
                if (result)
                {
                    selectedItem.Load<ProviderRecordDecorator>(selectedItem.ProviderId);
                }
            }
        }

        /// <summary>
        /// Toggles the selected staff member's inactive state through the native dialog and reloads
        /// the record to read the result back from its id.
        /// </summary>
        private void InactivateStaff()
        {
            IntPtr handle = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            if (SelectedItem == null)
            {
                return;
            }
            byte inactivate;
            // The flag is the opposite of the current state: an inactive record sends 0, an active
            // one sends 1.
            if (SelectedItem.Inactive)
            {
                inactivate = 0;
            }
            else
            {
                inactivate = 1;
            }
            var selectedItem = SelectedItem;
            var strBuilder = new StringBuilder();
            OFFICE_InactivateStaffWrapper(handle, SelectedItem.ProviderId, inactivate, strBuilder);
            selectedItem.Load<ProviderRecordDecorator>(selectedItem.ProviderId);
            // Checked after the reload, so this branch runs only if the record is inactive once
            // the dialog returns, and only in trial mode.
            if (SQLiteHelper.TrialMode && selectedItem.Inactive)
            {
                var key = selectedItem.ProviderId;
                // For example, inactivating S1 with replacement S2 marks S1 as InactivateStaff
                // with NewId S2. Any other row whose NewId is S1, say a merge into S1, is reset to
                // None, while another inactivation that names S1 as replacement is kept.
                var specialChangesEntity = SpecialChangesEntity.GetExtention(selectedItem);
                specialChangesEntity.Action = ChangesActionEnum.InactivateStaff;
                specialChangesEntity.NewId = strBuilder.ToString();
                foreach (var item in GridData)
                {
                    var extention = SpecialChangesEntity.GetExtention(item);
                    if ((extention.NewId == key) && (extention.Action != ChangesActionEnum.InactivateStaff))
                    {
                        extention.Action = ChangesActionEnum.None;
                    }
                }
                // Reruns the conversion on the grid and returns to the setup tab.
                SetupData(_setupModel);
            }
        }
        #endregion Обработчики команд

        #region Свойства для привязки к визуализации

        /// <summary>
        /// Re-read when RaiseVisibilityProperties fires from the CurrentFakeTab setter in trial
        /// mode.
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
                if (CurrentFakeTab.Action == ChangesActionEnum.ChangeStaffId)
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
                // One column serves both merging and staff-to-provider conversion; only the
                // caption changes.
                if (CurrentFakeTab.Action == ChangesActionEnum.MergeStaff || CurrentFakeTab.Action == ChangesActionEnum.StaffToProvider)
                {
                    return Visibility.Visible;
                }
                return Visibility.Hidden;
            }
        }

        public string ReplacementColumnCaption
        {
            get   {
                if (CurrentFakeTab.Action == ChangesActionEnum.MergeStaff)
                {
                    return "Merge To";
                }
                return "Replacement";
            }
        }

        #endregion Свойства для привязки к визуализации

        public StaffViewModel()
        {
            // Index 0 must stay the None tab, as the constructor and SetupData return to
            // FakeTabCollection[0].
            FakeTabCollection.Add(new ActionPageModel() { Title = "Staff Setup", Action = ChangesActionEnum.None });
            FakeTabCollection.Add(new ActionPageModel() { Title = "Merge Staff", Action = ChangesActionEnum.MergeStaff, Help = "Select a staff member by marking the checkbox, then select a Merge To staff member. Only available staff members are listed. All information for the checked staff member will be changed to be for the Merge To staff member in the live database. When a staff member is merged there will be no information in the database associated with that staff member." });
            FakeTabCollection.Add(new ActionPageModel() { Title = "Change Staff ID", Action = ChangesActionEnum.ChangeStaffId, Help = "Select a staff member by marking the checkbox, then enter a new ID. The new ID cannot be the ID of any other provider or staff, and it cannot be the same as a New ID for any other provider or staff. The staff ID will be changed in the live database. Do not change the ID of a staff member if you intend to merge the staff member with another." });
            FakeTabCollection.Add(new ActionPageModel() { Title = "Change to Provider", Action = ChangesActionEnum.StaffToProvider, Help = "Select a staff member by marking the checkbox, then select a Replacement staff member. Only available staff members are listed. All information for the checked staff member will be changed to be for the Replacement staff member and the checked staff member will become a provider in the live database." });

            CurrentFakeTab = FakeTabCollection[0];
        }

        public override void InitData(PelneroSetupModel setupModel)
        {
            _setupModel = setupModel;
            // The setup model's Providers list becomes GridData and is then filtered to staff on
            // the list itself.
            GridData = (ProvidersList<ProviderRecordDecorator>)setupModel.Providers;
            setupModel.Providers.Filter = EResourceType.Staff;
            base.InitData(setupModel);
        }

        public override void SetupData(PelneroSetupModel setupModel)
        {
            // Only in trial mode: the list converts and the page goes back to the setup tab.
            if (!SQLiteHelper.TrialMode)
            {
                return;
            }
            GridData.DoConversion();
            CurrentFakeTab = FakeTabCollection[0];
        }

        /// <summary>
        /// GridData is re-notified too so the grid rebinds after a tab change.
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
