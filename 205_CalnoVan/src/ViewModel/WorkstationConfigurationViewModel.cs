/*
 * Grid page of saved workstation configurations, read from the XML files in the WCONF folder under
 * the CommonPath setting. Loading deserializes every file, sorts the rows and flags the newest row
 * per machine through IsLast. Upload serializes a new WorkstationModel and reloads the grid, while
 * copy calls WriteToReg on the selected row, optionally uploading first. Two value converters for
 * the view turn a selection into an enabled flag and a boolean into a font weight.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CalnoVan.BaseClasses;
using CalnoVan.Model;
using CalnoVan.View;
using Rallato.Persist;
using Rallato.Shared.Nondb;
using Application = System.Windows.Application;

namespace CalnoVan.ViewModel
{
    public class WorkstationConfigurationViewModel : GridPageViewModelBase<WorkstationModel>
    {
        /// <summary>
        /// Read once per type from the CommonPath setting, with a trailing separator.
        /// </summary>
        private static readonly string _staticPath = (Path.Combine(RegFuncs.GetAppSettingsString("General", "CommonPath", ""), @"WCONF\"));

        private bool _isChecked;

        public WorkstationConfigurationViewModel()
        {
            // Directory.GetFiles throws on a missing folder, so the folder is created before any
            // load.
            if(!Directory.Exists(_staticPath))
                Directory.CreateDirectory(_staticPath);
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }

        public ICommand UploadConfigurationCommand
        {
            get
            {
                return new RelayCommand(UploadConfiguration);
            }
        }

        public ICommand CopyConfigurationCommand
        {
            get
            {
                return new RelayCommand(CopyConfiguration);
            }
        }

        public override void SetupData(PelneroSetupModel setupModel)
        {
            EntityCollection<RscOpRecordDecorator>.LoadAll();
        }

        protected override void LoadDataImplementation()
        {
            var files = Directory.GetFiles(_staticPath, "*.xml");

            GridData.Clear();
            foreach (var file in files)
            {
                // Files that deserialize to null are skipped.
                var receietave = WorkstationModel.Deserialize(file);
                if (receietave != null)
                    GridData.Add(receietave);
            }
            SortGridData();

            RaisePropertyChanged("GridData");
        }

        /// <summary>
        /// Bubble sort in place, descending: higher Sort first, and for equal Sort the later
        /// Modified first. Example: rows (Sort 1), (Sort 2, older), (Sort 2, newer) end as (2,
        /// newer), (2, older), (1).
        /// </summary>
        private void SortGridData()
        {
            var machineName = Environment.MachineName;
            if (GridData.Count > 1)
            {
                for (int i = 0; i < GridData.Count - 1; i++)
                {
                    for (int j = 0; j < GridData.Count - 1; j++)
                    {
                        if (GridData[j].Sort < GridData[j + 1].Sort ||
                            GridData[j].Sort == GridData[j + 1].Sort &&
                            GridData[j].Modified.Ticks < GridData[j + 1].Modified.Ticks)
                        {
                            var temp = GridData[j];
                            GridData[j] = GridData[j + 1];
                            GridData[j + 1] = temp;
                        }
                    }
                }

                // The top row is flagged when it belongs to this machine, and a single row is
                // flagged whatever its machine.
                if (GridData[0].MachineName == machineName)
                {
                    GridData[0].IsLast = true;
                }
            }
            else if (GridData.Count == 1)
            {
                GridData[0].IsLast = true;
            }

            // Within each machine name the first row with the latest Modified is flagged, so ties
            // go to the earlier row in sort order; flags are only set here, never cleared.
            var sections = GridData.GroupBy(x => x.MachineName);
            foreach (var section in sections)
            {
                section.First(x => x.Modified == section.Max(y => y.Modified)).IsLast = true;
            }

        }

        private void CopyConfiguration()
        {
            if (SelectedItem == null) return;

            var copyNotificationDialog = new CopySettingsMessageView();
            copyNotificationDialog.Owner = Application.Current.MainWindow;
            copyNotificationDialog.ShowDialog();
            // Any other dialog result leaves the selected row unapplied.
            if (copyNotificationDialog.Result == MessageBoxWithChbResult.SaveAndCopy || copyNotificationDialog.Result == MessageBoxWithChbResult.Copy)
            {
                // Captured before UploadConfiguration, whose reload clears and refills GridData.
                var workstationModel = SelectedItem;
                if (copyNotificationDialog.Result == MessageBoxWithChbResult.SaveAndCopy)
                    UploadConfiguration();
                workstationModel.WriteToReg();

                MessageBox.Show("The current workstation settings have been updated.", "Copy Workstation Settings", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Reloading after serializing lists any file the new model wrote to the folder.
        /// </summary>
        private void UploadConfiguration()
        {
            var workstationModel = new WorkstationModel();
            workstationModel.Serialize();
            LoadDataImplementation();
            MessageBox.Show("The current Workstation Settings have been saved.", "Save Workstation Settings");
        }
    }

    public class SetectedItemToEnableConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Used to enable controls on a selection: any non-null value gives true, null gives false.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return value == null ? false : true;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // One-way only; binding back throws.
            throw new NotSupportedException();
        }
    }

    public class MachineNameToFontWeight : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Expects a bool despite the name; a null or non-bool value makes the cast throw.
            return (bool)value ? FontWeights.Bold : FontWeights.Normal;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
