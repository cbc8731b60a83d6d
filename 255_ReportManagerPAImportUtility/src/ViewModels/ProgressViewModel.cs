/*
 * Holds the progress page state that MainViewModel fills during an import: the log lines, the
 * total and imported counts, and the cancel and close commands it assigns. The bar stays
 * indeterminate until TotalCount is first set, and every ImportedCount change recomputes
 * IsFinished.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Rallato.Controls.WPF.MVVM;

namespace ReportManager.PAImportUtility.ViewModels
{
    public class ProgressViewModel : BaseViewModel
    {
        public ProgressViewModel()
        {
            LogItems = new ObservableCollection<string>();

            IsIndeterminate = true;
        }

        #region Binding properties

        public ObservableCollection<string> LogItems { get; }

        private ICommand _cancelCommand;

        public ICommand CancelCommand
        {
            get { return _cancelCommand; }
            set { this.SetValue(ref _cancelCommand, value); }
        }

        private ICommand _closeCommand;

        public ICommand CloseCommand
        {
            get { return _closeCommand; }
            set { this.SetValue(ref _closeCommand, value); }
        }

        private int _totalCount;
        private int _importedCount;
        private bool _isIndeterminate;
        private bool _isFinished;

        public bool IsIndeterminate
        {
            get { return _isIndeterminate; }
            set { this.SetValue(ref _isIndeterminate, value); }
        }

        public bool IsFinished
        {
            get { return _isFinished; }
            set { this.SetValue(ref _isFinished, value); }
        }

        public int TotalCount
        {
            get { return _totalCount; }
            set
            {
                this.SetValue(ref _totalCount, value);
                IsIndeterminate = false;
            }
        }

        public int ImportedCount
        {
            get { return _importedCount; }
            set
            {
                this.SetValue(ref _importedCount, value);
                // Finished only once the total is known and reached: with TotalCount 3 the flag
                // turns true as ImportedCount goes from 2 to 3, and with TotalCount 0 setting
                // ImportedCount to 0 finishes at once. Changing TotalCount alone does not
                // recompute it.
                IsFinished = !IsIndeterminate && TotalCount == ImportedCount;
            }
        }

        #endregion Binding properties
    }
}
