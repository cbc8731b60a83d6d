/*
 * Grid page listing every Def2RecordDecorator record, with add, edit and delete handed to native
 * ApptbookDLL exports that receive the main window's handle. LoadDataImplementation fills the grid
 * fresh, each native call then changes it in place, and SetupData writes nothing back to the
 * shared setup model.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using CalnoVan.BaseClasses;
using CalnoVan.Model;
using Rallato.Persist;
using Application = System.Windows.Application;

namespace CalnoVan.ViewModel
{
    public class ContinuingCareSetupPageViewModel : GridPageViewModelBase<Def2RecordDecorator>
    {
        #region Functions' declaration

        [DllImport("ApptbookDLL.dll", EntryPoint = "?RECALL_EditContinuingCareViewWrapper@@YA_NPAXPAG@Z", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool RECALL_EditContinuingCareViewWrapper(IntPtr hWnd, ref short oprec);

        [DllImport("ApptbookDLL.dll", EntryPoint = "?RECALL_DeleteContinuingCareViewWrapper@@YA_NPAXH@Z", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool RECALL_DeleteContinuingCareViewWrapper(IntPtr hWnd, short oprec);

        #endregion
        #region Commands

        public ICommand AddOperatoryCommand
        {
            get { return new RelayCommand(AddCommandImpl); }
        }
        public ICommand DeleteCommand
        {
            get
            {
                return new RelayCommand(DeleteCommandImpl, () => true);
            }
        }

        public ICommand EditCommand
        {
            get
            {
                return new RelayCommand(EditCommandImpl, () => true);
            }
        }

        #endregion
        #region Implementation

        public override void SetupData(PelneroSetupModel setupModel)
        {
        }

        protected override void LoadDataImplementation()
        {
            // Clears and refills GridData with every stored record, then notifies the binding.
            var fromDb = EntityCollection<Def2RecordDecorator>.LoadAll();
            GridData.Clear();
            foreach (Def2RecordDecorator def2Record in fromDb)
            {
                GridData.Add(def2Record);
            }

            RaisePropertyChanged("GridData");
        }

        private void AddCommandImpl()
        {
            // Zero goes in and the native editor writes the new record's id back through the ref;
            // a row is added only when it returns true.
            short defId = 0;

            if (RECALL_EditContinuingCareViewWrapper((new WindowInteropHelper(Application.Current.MainWindow)).Handle, ref defId))
            {
                var newDef2 = new Def2RecordDecorator(defId);
                GridData.Add(newDef2);
            }
            RaisePropertyChanged("GridData");
        }

        private void EditCommandImpl()
        {
            if (SelectedItem != null)
            {
                Def2RecordDecorator tempEntity = SelectedItem;
                // The id is copied to a local because it must go by ref; after the native call,
                // whatever it returns, the row reloads itself by its id so changes show in the
                // grid.
                short defId = tempEntity.Defid;
                RECALL_EditContinuingCareViewWrapper((new WindowInteropHelper(Application.Current.MainWindow)).Handle, ref defId);
                tempEntity.Load<Def2RecordDecorator>(tempEntity.Defid);
            }
        }

        private void DeleteCommandImpl()
        {
            IntPtr hWnd = (new WindowInteropHelper(Application.Current.MainWindow)).Handle;
            // The row leaves the grid only when one is selected and the native delete returns
            // true; the window handle is fetched even when nothing is selected.
            if (SelectedItem != null && RECALL_DeleteContinuingCareViewWrapper(hWnd, SelectedItem.Defid))
            {
                GridData.Remove(SelectedItem);
            }
            RaisePropertyChanged("GridData");
        }
        #endregion
    }
}
