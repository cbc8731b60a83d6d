/*
 * Base view model for a resource grid page whose rows carry a SpecialChangesEntity extension, with
 * a row of pseudo-tabs each tied to a ChangesActionEnum action. Derived classes fill
 * FakeTabCollection and GridData. Selecting a tab pushes its action into GridData and, in trial
 * mode, raises the notifications that GridSelection, UndoVisibility and the derived visibility
 * properties depend on. Saving validates only rows whose pending action matches a tab, and undo
 * reloads the grid and reapplies the current tab.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using CalnoVan.BaseClasses;
using CalnoVan.Model;
using CalnoVan.Model.Enum;
using Rallato.Common.Progress;
using Rallato.PORep;
using Rallato.Shared;
using Rallato.Shared.DswInfrastructure;

namespace CalnoVan.ViewModel.BasicModels
{
    public abstract class ResourcePageViewModel<T>: PageViewModelBase, IUndoPageViewModel where T : IExtentablePersistent
    {
        private T _selectedItem;
        private ActionPageModel _currentFakeTab;
        private readonly ObservableCollection<ActionPageModel> _fakeTabCollection = new ObservableCollection<ActionPageModel>();
        static IntPtr _hWnd;

        public ProvidersList<T> GridData { get; protected set; }
        public T SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                _selectedItem = value;
                RaisePropertyChanged("SelectedItem");
            }
        }

        public ObservableCollection<ActionPageModel> FakeTabCollection
        {
            get
            {
                return _fakeTabCollection;
            }
        }

        /// <summary>
        /// Outside trial mode the grid action is forced to None and no notifications are raised; in
        /// trial mode the tab's action goes to GridData and every tab-dependent property is
        /// re-notified.
        /// </summary>
        public ActionPageModel CurrentFakeTab
        {
            get
            {
                return _currentFakeTab;
            }
            set
            {
                _currentFakeTab = value;
                if (!SQLiteHelper.TrialMode)
                {
                    if (GridData != null)
                    {
                        GridData.CurrentAction = ChangesActionEnum.None;
                    }
                }
                else
                {

                    if (GridData != null)
                    {
                        GridData.CurrentAction = _currentFakeTab.Action;
                    }

                    RaisePropertyChanged("CurrentFakeTab");
                    RaisePropertyChanged("GridSelection");
                    RaisePropertyChanged("UndoVisibility");
                    RaiseVisibilityProperties();
                }
            }
        }

        protected abstract void RaiseVisibilityProperties();

        protected override void LoadDataImplementation()
        {
            GridData.LoadData();
            // Self-assignment reruns the setter so the freshly loaded grid gets the current tab's
            // action and the bound properties refresh.
            CurrentFakeTab = CurrentFakeTab;
            RaisePropertyChanged("GridData");

        }

        /// <summary>
        /// Outside trial mode nothing is checked and saving always succeeds. Otherwise each row
        /// with a pending action is validated once, against the first tab carrying that action. For
        /// example, a row marked MergeProviders whose Validate returns a message makes the whole
        /// save return false, while rows whose action matches no tab are skipped.
        /// </summary>
        public override bool SaveData()
        {
            if (!SQLiteHelper.TrialMode)
            {
                return true;
            }

            foreach (T item in GridData)
            {
                var extention = (SpecialChangesEntity)item.Extension;
                if (extention.Action == ChangesActionEnum.None)
                {
                    continue;
                }
                foreach (var tab in FakeTabCollection)
                {
                    if (extention.Action == tab.Action)
                    {
                        if (string.IsNullOrEmpty(extention.Validate()))
                        {
                            break;
                        }
                        return false;
                    }
                }
            }
            return true;
        }

        protected static IntPtr GetWindowHandle()
        {
            return _hWnd;
        }

        public ICommand UndoSetupCommand
        {
            get
            {
                // Each read builds a new RelayCommand; undoing means reloading the grid through
                // LoadDataImplementation.
                return new RelayCommand(this.UndoSetupCommandImpl);
            }
        }

        private void UndoSetupCommandImpl()
        {
            LoadDataImplementation();
        }

        public DataGridSelectionUnit GridSelection
        {
            get
            {
                // Cells are selectable individually on action tabs and whole rows on the setup
                // tab; CurrentFakeTab must be set before this is read.
                if (CurrentFakeTab.Action != ChangesActionEnum.None)
                {
                    return DataGridSelectionUnit.Cell;
                }
                return DataGridSelectionUnit.FullRow;
            }
        }

        public Visibility UndoVisibility
        {
            get
            {
                if (CurrentFakeTab.Action == ChangesActionEnum.None)
                {
                    return Visibility.Hidden;
                }
                return Visibility.Visible;
            }
        }
    }
}
