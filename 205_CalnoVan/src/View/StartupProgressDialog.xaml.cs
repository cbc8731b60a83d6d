/*
 * In trial mode, copies a fixed sequence of tables into SQLite behind a modal progress window
 * whose close button is removed. The work runs on a BackgroundWorker while ShowDialog blocks the
 * caller. The operation reaches the worker through the static `Current` context, which exists only
 * while the work runs. When the worker completes, the window closes itself. A
 * `VeltalinSqlException` is rethrown to `Execute`, which shows it and ends the process.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using Veltalin.Data.SqlClient;
using CalnoVan.Model;
using CalnoVan.ViewModel;
using Rallato.Shared.DswInfrastructure;
using Application = System.Windows.Application;

namespace CalnoVan.View
{
    /// <summary>
    /// Interaction logic for StartupProgressDialog.xaml
    /// </summary>
    public partial class StartupProgressDialog : Window
    {
        /// <summary>
        /// A new worker is created on each run of the instance `Execute`.
        /// </summary>
        private BackgroundWorker _worker;

        //IDs used to turn off the X button on the title bar of the window
        private const int GWL_STYLE = -16;
        /// <summary>
        /// Clearing this style bit in Window_Loaded removes the system menu, and the title-bar
        /// close button with it.
        /// </summary>
        private const int WS_SYSMENU = 0x80000;

        //For getting TaxDisc (Def struct) table
        [DllImport("Ledger.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int LEDGER_LoadTaxDiscWrapper(IntPtr hWnd, ref DEF_RECS def_recs);

        /// <summary>
        /// The current style is read first so that Window_Loaded clears only the system-menu bit
        /// and keeps the rest.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        public StartupProgressDialog()
        {
            InitializeComponent();

            //hide application from taskbar
            ShowInTaskbar = false;
            //remove x button from the title bar
            Loaded += Window_Loaded;

            // Determinate mode is needed so the values set in ProgressChanged are shown.
            ProgressBar.IsIndeterminate = false;
        }


        const int InitialFileCreationConst = 100;

        /// <summary>
        /// Gets the current progress dialog context or null if none
        /// Usable only while an operation is running
        /// </summary>
        public static ProgressDialogContext Current { get; set; } = null;


        /// <summary>
        /// Does nothing outside trial mode. Any VeltalinSqlException from the copy ends the process
        /// with exit code 1 after a message box.
        /// </summary>
        internal static void Execute()
        {
            if(SQLiteHelper.TrialMode)
            {
                try
                {

                    // This returns only after the worker finishes and the modal window closes.
                    ExecuteInternal(new Action(() =>
                    {
                        // Traced running totals: 8, then 33, 50, 62, 74, 82, 90, and 98 at the
                        // last report. Convert.ToInt32 rounds half to even, so 12.5 becomes 12.
                        int totSlices = Convert.ToInt32(8.33333333333333333333333333333);

                        Current.ReportWithCancellationCheck(totSlices, "Executing steps...", 1);

                        // `Initial` must exist before `DefinitionToSQLite`, which reads it and
                        // inserts into it.
                        CreateInitialTable(); //create initial table so that real data are not used again for clonning SQLite DB

                        SQLiteHelper.CreateInitialTableCopy("RSC", true); //following tables order can not be changed!

                        SQLiteHelper.CreateInitialTableCopy("ERXPROVINFO", true);

                        totSlices += Convert.ToInt32(25);
                        Current.ReportWithCancellationCheck(totSlices, "Executing steps...", 2);

                        SQLiteHelper.CreateInitialTableCopy("RSCUSE");

                        totSlices += Convert.ToInt32(25.0 / 1.5);
                        Current.ReportWithCancellationCheck(totSlices, "Executing steps...", 3);

                        SQLiteHelper.CreateInitialTableCopy("DEF2"); //Insurance

                        totSlices += Convert.ToInt32(25.0 / 2);
                        Current.ReportWithCancellationCheck(totSlices, "Executing steps...", 4);

                        SQLiteHelper.CreateInitialTableCopy("RECALLTYPE", "PATID = 0");

                        totSlices += Convert.ToInt32(25.0 / 2);
                        Current.ReportWithCancellationCheck(totSlices, "Executing steps...", 5);

                        //separating notes that contain information regarding alerts
                        SQLiteHelper.CreateInitialTableCopy("FULLNOTES", "NOTETYPE = 13 OR NOTETYPE = 68");

                        totSlices += Convert.ToInt32(25.0 / 3);
                        Current.ReportWithCancellationCheck(totSlices, "Executing steps...", 6);

                        //getting OPTIONS table with Settings and DefaultBillingType tabs
                        SQLiteHelper.CreateInitialTableCopy("OPTIONS", "OPTIONSECTION = 'PaymentPrefs' OR (OPTIONSECTION = 'General' AND OPTIONKEY = 'DefaultBillingType')");

                        totSlices += Convert.ToInt32(25.0 / 3);
                        Current.ReportWithCancellationCheck(totSlices, "Executing steps...", 7);

                        // This runs last, after all the table copies.
                        DefinitionToSQLite();

                        totSlices += Convert.ToInt32(25.0 / 3);
                        Current.ReportWithCancellationCheck(totSlices, "Executing steps...", 8);

                    }));
                }
                catch(VeltalinSqlException ex)
                {
                    MessageBox.Show(ex.Message, "CalnoVan");
                    Environment.Exit(1);
                }                
            }
        }

        /// <summary>
        /// Each call uses a fresh dialog window.
        /// </summary>
        static private ProgressDialogResult ExecuteInternal(object operation)
        {
            StartupProgressDialog spDialog = new StartupProgressDialog();

            return spDialog.Execute(operation);
        }

        private ProgressDialogResult Execute(object operation)
        {
            if(operation == null) {
                throw new ArgumentNullException("operation");
            }

            ProgressDialogResult result = null;
            Exception error = null;

            _worker = new BackgroundWorker();
            _worker.WorkerReportsProgress = true;
            _worker.WorkerSupportsCancellation = true;
            _worker.DoWork += delegate(object s, DoWorkEventArgs e) {
                try {
                    // `Current` is static and set on the worker thread. It is cleared in finally,
                    // so it is null outside a running operation, and only one operation can use it
                    // at a time.
                    Current = new ProgressDialogContext(s as BackgroundWorker, e);
                    // Only Action and Func<object> are accepted. A Func's return value becomes the
                    // worker's Result.
                    if(operation is Action) {
                        ((Action) operation)();
                    }
                    else if(operation is Func<object>) {
                        e.Result = ((Func<object>) operation)();
                    }
                    else {
                        throw new InvalidOperationException("Operation type is not supported");
                    }

                    Current.CheckCancellationPending(); //re-checking cancellation pending one more time after operation completed
                }
                catch(Exception ex) {
                    // An exception is swallowed when cancellation is pending. Otherwise it is
                    // rethrown, and BackgroundWorker stores it in the completion event's Error.
                    if (!Current.CheckCancellationPending())
                        throw ex;
                }
                finally {
                    Current = null;
                }
            };
            // The result and error are recorded before Close is posted. Closing the window ends
            // ShowDialog, and `Execute` then reads them.
            _worker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs e) {
                result = new ProgressDialogResult(e);
                error = e.Error;
                Dispatcher.BeginInvoke(DispatcherPriority.Send, new System.Threading.SendOrPostCallback((r) =>
                {
                    Close();
                }), null);
            };
            // Progress that arrives after cancellation is requested is ignored.
            _worker.ProgressChanged += delegate(object s, ProgressChangedEventArgs e) {
                if(!_worker.CancellationPending) {
                    ProgressBar.Value = e.ProgressPercentage;
                }
            };

            // The worker must start before ShowDialog, because ShowDialog blocks until the
            // completion handler closes the window.
            _worker.RunWorkerAsync(); //Starting background work
            ShowDialog();             //starting showing modal

            // Only `VeltalinSqlException` is rethrown here. Other errors are not thrown from this
            // method.
            if (error is VeltalinSqlException)
                throw error;

            return result;
        }

        /// <summary>
        /// The step is skipped once `Initial` records `TAXDEF_org`. Otherwise it loads the records
        /// from the native library into a new TAXDEF table, renames that table to `TAXDEF_org`, and
        /// records the name so later runs skip this step.
        /// </summary>
        static private void DefinitionToSQLite()
        {
            string table = "TAXDEF_org";

            if (!SQLiteHelper.IfInitialTableCopyWasCreated(table))
            {
                if (SQLiteHelper.IfTableExists(table))
                {
                    // This removes a table left by a run that did not reach the insert into
                    // `Initial`.
                    SQLiteHelper.ExecuteQuery($"DROP TABLE {table}", null, null); //getting rid of table from previous execution
                }

                // Runs on the UI thread because it needs the main window's handle. The worker
                // waits here while the dialog's modal loop processes the call.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    DEF_RECS def_recs = default(DEF_RECS);
                    // The returned count bounds the copy loop below.
                    int nTaxDiscRecs = LEDGER_LoadTaxDiscWrapper(new WindowInteropHelper(Application.Current.MainWindow).Handle, ref def_recs);

                    var taxDef = new SQLiteEntityList<TAX_DEF_DECORATOR>("TAXDEF", true);

                    taxDef.CreateTable();
                    // Clearing the table means a TAXDEF that already exists does not keep old rows
                    // alongside the new ones.
                    SQLiteHelper.ExecuteQuery(@"DELETE FROM TAXDEF", null, null); //To make sure that the table is empty before inserting data

                    for (int i = 0; i < nTaxDiscRecs; ++i)
                    {
                        taxDef.AddEntity(new TAX_DEF_DECORATOR(def_recs.taxdiscrecs[i]));
                    }
                    taxDef.SaveData();
                });

                //renaming from TAXDEF to table (TAXDEF_org)
                SQLiteHelper.ExecuteQuery("ALTER TABLE TAXDEF RENAME TO " + $"{table}", null, null);
                // Recording the name makes the check at the top of this method skip the step next
                // time.
                SQLiteHelper.ExecuteQuery("INSERT INTO Initial VALUES (@param1)", new string[] { "@param1" }, new string[] { $"{table}" });
            }
        }


        static private void CreateInitialTable()
        {
            // "if not exists" makes repeated startups harmless.
            SQLiteHelper.ExecuteQuery("CREATE TABLE if not exists Initial (TableName character);", null, null);
        }


        //turn off the X button on the title bar of the window 
        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The window handle exists by the time Loaded fires.
            var hwnd = new WindowInteropHelper(this).Handle;
            SetWindowLong(hwnd, GWL_STYLE, GetWindowLong(hwnd, GWL_STYLE) & ~WS_SYSMENU);
        }
    }
}
