/*
 * Shows tax and discount definitions from Ledger.dll in a grid. DEF_REC_DECORATOR wraps one native
 * DEF_REC and turns it into display strings: the description up to the first NUL, the percent
 * stored in thousandths with three decimals, and a code. The code is either a procedure's ADA code
 * or a procedure-code category description, chosen by the record's flag. The view model loads all
 * records through one native call and skips entries with DefID 0. It creates, edits or deletes
 * single records through native dialogs and updates the grid from what those dialogs return.
 */
using CalnoVan.BaseClasses;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.ComponentModel;
using Rallato.PORep;

namespace CalnoVan.ViewModel
{
    public class DEF_REC_DECORATOR : INotifyPropertyChanged
    {
        /// <summary>
        /// Values of bFlagProc_Adj: 1 and 3 make Proc_Adj_ID a procedure id, and every other value
        /// makes it a category id.
        /// </summary>
        private const int TAXDISC_PROC = 1;
        private const int TAXDISC_ADJ = 2;
        private const int TAXDISC_PROC_FEE = 3;
        private const int TAXDISC_ADJ_FEE = 4;

        public DEF_REC Def_rec { get; private set; }

        public string Description { get; set; }
        public string Percent { get; set; }
        public string Code { get; set; }

        public DEF_REC_DECORATOR(DEF_REC def_rec)
        {
            AssginModel(def_rec);
        }

        public void AssginModel(DEF_REC def_rec)
        {
            Def_rec = def_rec;

            // The native char array is padded with NUL, so splitting on '\0' keeps only the text
            // before the first one; "Senior\0\0" gives "Senior".
            Description = new String(def_rec.TaxDiscDescription).Split('\0')[0];
            // percent holds thousandths of a percent. For example, 12345 gives 12 and 345, shown
            // as "12.345%", and 5 gives "0.005%".
            Percent = (def_rec.percent / 1000) + "." + (def_rec.percent % 1000).ToString("D3") + "%";

            if (def_rec.bFlagProc_Adj == TAXDISC_PROC || def_rec.bFlagProc_Adj == TAXDISC_PROC_FEE)
            {
                ProcedureCodeRecord proc = new ProcedureCodeRecord(def_rec.Proc_Adj_ID);
                Code = proc.ADACode;
            }
            else
            {
                // Proc_Adj_ID is cast to byte, so only its low 8 bits pick the category.
                FullDefRecord rec = new FullDefRecord((byte)Rallato.Common.EDefTypes.ProcCodeCat, (byte)def_rec.Proc_Adj_ID);
                Code = rec.Descript;
            }

            // All three are raised because AssginModel also runs after an edit on a decorator
            // already shown in the grid, and its properties raise nothing themselves.
            RaisePropertyChanged("Description");
            RaisePropertyChanged("Percent");
            RaisePropertyChanged("Code");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first means that a handler removed between the check and the
            // call cannot lead to a call on null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class DiscountOptionsSetupPageViewModel : GridPageViewModelBase<DEF_REC_DECORATOR>
    {
        /// <summary>
        /// Fills the caller's DEF_RECS in place. LoadDataImplementation ignores the int result.
        /// </summary>
        [DllImport("Ledger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int LEDGER_LoadTaxDiscWrapper(IntPtr hWnd, ref DEF_RECS def_recs);

        [DllImport("Ledger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool LEDGER_NewTaxDiscWrapper(IntPtr hWnd, ref DEF_REC rec);

        /// <summary>
        /// The record is chosen by its byte id, and the edited values are written into rec.
        /// </summary>
        [DllImport("Ledger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool LEDGER_EditTaxDiscWrapper(IntPtr hWnd, byte id, ref DEF_REC rec);

        [DllImport("Ledger.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I1)]
        public static extern bool LEDGER_DeleteTaxDiscWrapper(IntPtr hWnd, byte id);

        public ICommand AddCommand => new RelayCommand(AddCommandImpl);
        /// <summary>
        /// These predicates always allow execution; Edit and Delete check for a null SelectedItem
        /// themselves.
        /// </summary>
        public ICommand DeleteCommand => new RelayCommand(DeleteCommandImpl, () => true);
        public ICommand EditCommand => new RelayCommand(EditCommandImpl, () => true);

        public override void SetupData(Model.PelneroSetupModel setupModel)
        {
            
        }

        protected override void LoadDataImplementation()
        {
            DEF_RECS recs = new DEF_RECS();
            LEDGER_LoadTaxDiscWrapper(new WindowInteropHelper(Application.Current.MainWindow).Handle, ref recs);

            GridData.Clear();

            // Entries whose DefID is 0 are skipped as empty.
            foreach (DEF_REC rec in recs.taxdiscrecs)
            {
                if (rec.DefID == 0)
                    continue;

                DEF_REC_DECORATOR obj = new DEF_REC_DECORATOR(rec);
                GridData.Add(obj);
            }

            RaisePropertyChanged("GridData");
        }

        private void AddCommandImpl()
        {
            DEF_REC rec = new DEF_REC();
            // rec starts with default values and the native dialog fills it. On false that record
            // is discarded and the grid is unchanged.
            if (LEDGER_NewTaxDiscWrapper(new WindowInteropHelper(Application.Current.MainWindow).Handle, ref rec))
            {
                DEF_REC_DECORATOR obj = new DEF_REC_DECORATOR(rec);
                GridData.Add(obj);
            }
            RaisePropertyChanged("GridData");
        }

        private void EditCommandImpl()
        {
            if (SelectedItem == null) return;
            DEF_REC_DECORATOR obj = SelectedItem as DEF_REC_DECORATOR;

            // The edit is keyed by the selected row's DefID, and the result lands in a fresh
            // DEF_REC. On success the same decorator is reassigned, so its bound row refreshes
            // through its own change events.
            byte nIndex = obj.Def_rec.DefID;
            DEF_REC rec = new DEF_REC();

            if (LEDGER_EditTaxDiscWrapper(new WindowInteropHelper(Application.Current.MainWindow).Handle, nIndex, ref rec))
            {
                obj.AssginModel(rec);
            }
        }

        private void DeleteCommandImpl()
        {
            IntPtr parentWin = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            if (SelectedItem != null)
            {
                // The row is removed only when the native delete reports success.
                if (LEDGER_DeleteTaxDiscWrapper(parentWin, SelectedItem.Def_rec.DefID))
                {
                    GridData.Remove(SelectedItem);
                }
            }

            RaisePropertyChanged("GridData");
        }
    }
}
