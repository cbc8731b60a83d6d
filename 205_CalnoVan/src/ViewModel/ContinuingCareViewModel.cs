/*
 * Lists recall types in a grid and hands adding, editing and deleting them to native dialogs in
 * OfficeDLL.dll. Each dialog is parented to the main WPF window through its Win32 handle. Loading
 * reads every recall type record and keeps those with PatId 0. Each command then adjusts GridData
 * to match what the native call reports, so the grid stays in step without a full reload.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using CalnoVan.BaseClasses;
using CalnoVan.Model;
using Rallato.Persist;
using Rallato.Shared;

namespace CalnoVan.ViewModel
{
    public class ContinuingCareViewModel : GridPageViewModelBase<RecallTypeRecordDecorator>
    {
        /// <summary>
        /// Returns the id of the recall type just created; AddRecallType treats 0 as nothing added.
        /// </summary>
        [DllImport("OfficeDLL.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int OFFICEDLL_AddRecallTypeWrapper(IntPtr hWnd);

        /// <summary>
        /// The bool result decides whether EditRecallType reloads the selected record from storage.
        /// </summary>
        [DllImport("OfficeDLL.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool OFFICEDLL_EditRecallTypeWrapper(IntPtr hWnd, int index);

        /// <summary>
        /// The bool result decides whether DeleteRecallType drops the selected row from the grid.
        /// </summary>
        [DllImport("OfficeDLL.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool OFFICEDLL_DeleteRecallTypeWrapper(IntPtr hWnd, int index);

        [DllImport("OfficeDll.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int OFFICE_ProcedureCodeSetupWrapper(IntPtr hWnd);

        public ICommand AddRecallTypeCommand => new RelayCommand(AddRecallType);
        public ICommand EditRecallTypeCommand => new RelayCommand(EditRecallType);
        public ICommand DeleteRecallTypeCommand => new RelayCommand(DeleteRecallType);
        /// <summary>
        /// The predicate always returns true, so this command is always enabled.
        /// </summary>
        public ICommand AttachProcedureCodes => new RelayCommand(AttachProcedureCodesImpl, () => {return true; });

        private void AttachProcedureCodesImpl()
        {
            // WindowInteropHelper needs a window to give a handle, so without a main window no
            // dialog opens.
            if (Application.Current.MainWindow != null)
                OFFICE_ProcedureCodeSetupWrapper(new WindowInteropHelper(Application.Current.MainWindow).Handle);
        }

        public override void SetupData(PelneroSetupModel setupModel)
        {
            
        }

        protected override void LoadDataImplementation()
        {
            EntityCollection<RecallTypeRecordDecorator> recallTypeRecords = EntityCollection<RecallTypeRecordDecorator>.LoadAll();
            // Clearing first keeps repeated loads from adding the same records twice.
            GridData.Clear();
            foreach (RecallTypeRecordDecorator entity in recallTypeRecords.Where(r => r.PatId == 0))
            {
                GridData.Add(entity);
            }

            RaisePropertyChanged("GridData");
        }

        private void AddRecallType()
        {
            // The int result is narrowed to short. A non-zero id becomes a new decorator built
            // with 0 as its second key, the same key EditRecallType uses to reload.
            short num = (short)OFFICEDLL_AddRecallTypeWrapper(new WindowInteropHelper(Application.Current.MainWindow).Handle);
            if (num != 0)
            {
                RecallTypeRecordDecorator record = new RecallTypeRecordDecorator(num, 0);
                GridData.Add(record);
            }

            RaisePropertyChanged("GridData");
        }

        private void EditRecallType()
        {
            IntPtr parentWin = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            if (SelectedItem != null)
            {
                RecallTypeRecordDecorator record = SelectedItem;
                // On success the same decorator object is reloaded in place, so the grid keeps its
                // row instead of receiving a new item.
                if (OFFICEDLL_EditRecallTypeWrapper(parentWin, SelectedItem.RecallId))
                {
                    record.Load<RecallTypeRecordDecorator>(record.RecallId, 0);
                }
            }
        }

        private void DeleteRecallType()
        {
            IntPtr parentWin = new WindowInteropHelper(Application.Current.MainWindow).Handle;

            if (SelectedItem != null)
            {
                // The row is removed only when the native delete reports success. The change
                // notification below is raised in every case.
                if (OFFICEDLL_DeleteRecallTypeWrapper(parentWin,  SelectedItem.RecallId))
                {
                    GridData.Remove(SelectedItem);
                }
            }

            RaisePropertyChanged("GridData");
        }

    }
}
