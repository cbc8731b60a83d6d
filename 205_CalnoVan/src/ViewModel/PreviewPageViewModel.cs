/*
 * Runs the wizard's final page. On load it asks the native ledger library for tax and discount
 * definitions, loads the provider and operatory grids, and shows the archive path if an output
 * archive already exists. Sending starts in SendFileCommandImpl: after the user confirms, it
 * serializes the workstation model and runs SendFile on a BackgroundWorker. SendFile converts
 * providers, copies a fixed set of tables into SQLite, and writes the tax definitions and data
 * version. It then closes SQLite and zips the result, raising progress in equal steps.
 * WorkerCompleted reports the outcome and calls the stored callback. The load fills def_recs and
 * result and DefinitionToSQLite reads them, so a load must come before a send.
 */
using CalnoVan.BaseClasses;
using CalnoVan.Model;
using CalnoVan.Model.Enum;
using Rallato.Persist;
using Rallato.PORep.Misc;
using Rallato.Shared.DswInfrastructure;
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace CalnoVan.ViewModel
{
    public class PreviewPageViewModel : PageViewModelBase, INotifyPropertyChanged
    {
        private string _outputPathPromptText = "";
        /// <summary>
        /// Filled by LEDGER_LoadTaxDiscWrapper during load. result holds the native return value,
        /// which is used as the number of valid entries in def_recs.taxdiscrecs.
        /// </summary>
        DEF_RECS def_recs;
        int result;
        private bool _isSending = false;
        private double _progressPercentage;

        /// <summary>
        /// Stored by SendFileCommandImpl and invoked once by WorkerCompleted, after the outcome
        /// message.
        /// </summary>
        private Action _workCompletedAction;

        /// <summary>
        /// Eleven steps of 9 are added during a send, so the progress value ends at 99 rather than
        /// 100.
        /// </summary>
        private const int increment_amount = 9;
        private bool _showOutputFilePath = false;

        [DllImport("Ledger.dll", SetLastError = false, CharSet = CharSet.Ansi,
           CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.I4)]
        public static extern int LEDGER_LoadTaxDiscWrapper(IntPtr hWnd, ref DEF_RECS def_recs);

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Set true at the start of SendFile, and set false at its end or when the worker reports
        /// an error. SaveData reports false while it is true.
        /// </summary>
        public bool IsSending
        {
            get { return _isSending; }
            set
            {
                _isSending = value;
                RaisePropertyChanged("IsSending");
            }
        }

        public double SendingProgressPercentage
        {
            get
            {
                return _progressPercentage;
            }
            set
            {
                _progressPercentage = value;
                RaisePropertyChanged("SendingProgressPercentage");
            }
        }

        public ProvidersList<ProviderRecordDecorator> ProvidersGridData { get; set; }

        public ProvidersList<RscOpRecordDecorator> OperatoriesGridData { get; set; }

        public void SendFileCommandImpl(Action workCompletedAction)
        {
            _workCompletedAction = workCompletedAction;

            // Pressing Cancel returns without starting the worker, so the completion callback is
            // not called.
            const string cWarningMessage = "Warning:\r\n\r\n" +
                                           "•  You will no longer be able to modify Pelnero Wizard Settings in Trial\r\n" +
                                           "   Mode if you continue.\r\n\r\n" +
                                           "•  Please verify that all Pelnero modules are closed on all workstations.\r\n\r\n" +
                                           "•  While the setup information is being saved, do not close the Pelnero\r\n" +
                                           "   Setup Wizard or turn off this computer or the server.\r\n\r\n" +
                                           "Click ‘OK' to continue.";

            if (MessageBox.Show(cWarningMessage, "CalnoVan", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                WorkstationModel workstationModel = new WorkstationModel();

                // Serialization runs on the UI thread, before the background work begins.
                workstationModel.Serialize();

                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(SendFile);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerCompleted);
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// This function saves the current configuration and packs it into the output archive
        /// </summary>
        public void SendFile(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, so the property setters below raise PropertyChanged from
            // that thread.
            try
            {
                IsSending = true;
                SendingProgressPercentage = 0;

                ProvidersGridData.DoConversion();

                SendingProgressPercentage += increment_amount;

                SQLiteHelper.MoveTableToSqLite("RSC", true);
                SQLiteHelper.MoveTableToSqLite("ERXPROVINFO", true);

                SendingProgressPercentage += increment_amount;

                SQLiteHelper.MoveTableToSqLite("RSCUSE");

                SendingProgressPercentage += increment_amount;

                SQLiteHelper.MoveTableToSqLite("DEF2");

                SendingProgressPercentage += increment_amount;

                SQLiteHelper.MoveTableToSqLite("RECALLTYPE", "PATID = 0");

                SendingProgressPercentage += increment_amount;

                // Note type 68 is also the type SetDbVersionToSQLite later inserts into FULLNOTES.
                SQLiteHelper.MoveTableToSqLite("FULLNOTES", "NOTETYPE = 13 OR NOTETYPE = 68");

                SendingProgressPercentage += increment_amount;

                SQLiteHelper.MoveTableToSqLite("OPTIONS");

                SendingProgressPercentage += increment_amount;

                DefinitionToSQLite();

                SendingProgressPercentage += increment_amount;

                SQLiteHelper.MoveTableToSqLite("PROCCODE");

                SendingProgressPercentage += increment_amount;

                SetDbVersionToSQLite();

                SendingProgressPercentage += increment_amount;

                // The SQLite file is closed inside this call, so every SQLite write in the
                // sequence must come before it.
                SendingResultValue result = CreateFileForConversionTeam();

                SendingProgressPercentage += increment_amount;

                UpdateOutputPathPromptText();

                ShowOutputFilePath = true;

                // e.Result carries the outcome to WorkerCompleted. Exceptions other than
                // VeltalinSqlException skip the remaining steps and arrive there as e.Error.
                e.Result = result;

                IsSending = false;
            }
            catch (Veltalin.Data.SqlClient.VeltalinSqlException ex)
            {
                // This database exception is shown and then ends the whole process with exit code
                // 1, so WorkerCompleted and the callback are never reached.
                MessageBox.Show(ex.Message, "CalnoVan");
                Environment.Exit(1);
            }
        }

        public void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // On an error IsSending is still true, because SendFile did not reach its final
                // assignment.
                IsSending = false;
            }

            // e.Result is read only when there is no error, since BackgroundWorker throws when
            // Result is read after a failed DoWork; an error is reported as ServerError. Result
            // values other than the two cases below show no message.
            switch (e.Error != null ? SendingResultValue.ServerError : (SendingResultValue)e.Result)
            {
                case SendingResultValue.Sent:
                    MessageBox.Show("The setup information was successfully saved.", "CalnoVan");
                    break;
                case SendingResultValue.ServerError:
                    MessageBox.Show("There was a problem saving your Practice Settings information. Please try again.", "CalnoVan");
                    break;
            }

            // Invoked after either outcome, so it must be non-null when SendFileCommandImpl stores
            // it.
            _workCompletedAction();
        }

        private void UpdateOutputPathPromptText()
        {
            // ZipFileDate reads the archive's last write time each time this text is built.
            OutputPathPromptText = $"Pelnero Wizard Practice Setup was completed on {ZipFileDate}.\r\nFiles with selected configurations were saved in <<{OutputPath}>>";
        }

        public override bool SaveData()
        {
            // Reports false while a send is running and true otherwise.
            return !IsSending;
        }

        public override void InitData(PelneroSetupModel setupModel)
        {
            // The lists are taken from the setup model before base.InitData runs. Both grid
            // properties are then announced so bindings pick up the new instances.
            ProvidersGridData = setupModel.Providers;
            OperatoriesGridData = setupModel.Operatories;

            base.InitData(setupModel);

            RaisePropertyChanged("ProvidersGridData");
            RaisePropertyChanged("OperatoriesGridData");
        }

        public override void SetupData(PelneroSetupModel setupModel)
        {

        }

        protected override void LoadDataImplementation()
        {
            def_recs = new DEF_RECS();
            // The native call fills def_recs and returns a count, stored in result.
            // DefinitionToSQLite later copies that many tax records.
            result = LEDGER_LoadTaxDiscWrapper(
                new WindowInteropHelper(Application.Current.MainWindow).Handle,
                ref def_recs);

            ProvidersGridData.LoadData();
            OperatoriesGridData.LoadData();
            // The prompt text is built only when an archive from an earlier run is found.
            ShowOutputFilePath = OutputFileExists();

            if (ShowOutputFilePath)
            {
                UpdateOutputPathPromptText();
            }

            RaisePropertyChanged("ProvidersGridData");
            RaisePropertyChanged("OperatoriesGridData");
        }

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Method sends tax-defs data to sqlite
        /// </summary>
        private void DefinitionToSQLite()
        {
            SQLiteEntityList<TAX_DEF_DECORATOR> sqlList = new SQLiteEntityList<TAX_DEF_DECORATOR>("TAXDEF", true);
            sqlList.CreateTable();
            // Clearing TAXDEF first makes a repeated send replace the table's rows instead of
            // adding duplicates.
            SQLiteHelper.ExecuteQuery("DELETE FROM TAXDEF");

            // A zero or negative result leaves TAXDEF empty.
            for (int i = 0; i < result; i++)
            {
                sqlList.AddEntity(new TAX_DEF_DECORATOR(def_recs.taxdiscrecs[i]));
            }
            sqlList.SaveData();
        }

        private void SetDbVersionToSQLite()
        {
            // Takes the first OPTIONS record whose key is Data_Version; its value and modification
            // time make up the inserted row.
            OptionsRecord optionRecord = EntityCollection<OptionsRecord>.LoadByFilter("OPTIONKEY", "Data_Version")[0];
            string dbver = optionRecord.Optionvalue;
            DateTime dateVal = optionRecord.AutoModifiedTime;
            /* The Date/Time stamp is obtained from options.db ->
               [CPOPTS_F - Options Key]="Data_Version" -> [CPOPTS_F - Last Date modified] */

            SQLiteHelper.ExecuteQuery("INSERT INTO FULLNOTES VALUES('@param1',68,0,4,null,'@param2')",
                                        new string[] { "@param1", "@param2" },
                                        new string[] { string.Format("{0:yyyy-MM-dd HH':'mm':'ss}", dateVal), dbver });
        }

        public bool ShowOutputFilePath
        {
            get => _showOutputFilePath;
            private set
            {
                _showOutputFilePath = value;
                RaisePropertyChanged("ShowOutputFilePath");
            }
        }

        public string OutputPathPromptText
        {
            get => _outputPathPromptText;
            set
            {
                _outputPathPromptText = value;
                RaisePropertyChanged("OutputPathPromptText");
            }
        }

        /// <summary>
        /// Path to archive that contains all files necessary for wizard/pelnero to work
        /// </summary>
        public string OutputPath
        {
            // Read from the archive helper on every access, so it follows any change to
            // ArchiveName.
            get => ZipArchivatorHelper.ArchiveName;
        }

        public bool OutputFileExists()
        {
            return File.Exists(OutputPath);
        }

        public string ZipFileDate
        {
            // Read from the file system on every access and formatted with the current culture.
            get => File.GetLastWriteTime(OutputPath).ToString();
        }

        private SendingResultValue CreateFileForConversionTeam()
        {
            // The SQLite file is closed before zipping, so the archive is built from the finished
            // file.
            SQLiteHelper.CloseQLiteFile();

            // A failed archive creation is reported as ServerError, which WorkerCompleted turns
            // into the retry message.
            if (!ZipArchivatorHelper.CreateZipArchive())
                return SendingResultValue.ServerError;

            return SendingResultValue.Sent;
        }
    }
}
