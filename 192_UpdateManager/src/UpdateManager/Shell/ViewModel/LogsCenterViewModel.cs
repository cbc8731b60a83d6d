/*
 * Lists log files from three known folders and shows the contents and size of the one the user
 * picks. The constructor flags loading and queues PopulateLogs, which fills Logs newest first and
 * then clears the flag. Choosing an item through SelectedItem or SelectItemCommand runs
 * SelectItem, which reads the file on a pool thread and then publishes FileName, FileLocation,
 * FileSize and ContentText together. A version counter ensures that only the latest selection's
 * read result is shown.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using UpdateManager.Core.Communication;
using UpdateManager.Core.Communication.Envelopes;
using UpdateManager.Core.Communication.Messages;
using UpdateManager.Core.Logging;
using UpdateManager.Core.Utils;
using UpdateManager.Shell.Controls;
using UpdateManager.Shell.Utils;
using UpdateManager.Shell.ViewModel.BaseClasses;
using RelayCommand = Rallato.Controls.WPF.MVVM.RelayCommand;
using Rallato.Updater.Core.Proxy;

namespace UpdateManager.Shell.ViewModel
{
    internal class LogsCenterViewModel : BaseViewModel
    {
        private LogItem _selectedItem;

        private ICommand _selectItemCommand;

        /// <summary>
        /// Incremented on every selection, and a finished read is applied only if this still equals
        /// the number it captured.
        /// </summary>
        private int _selectVersion;

        public LogsCenterViewModel()
        {
            if (!IsDesignMode)
            {
                ShowLoading(true);
                ThreadPool.QueueUserWorkItem((s) => PopulateLogs());
            }
        }

        public string ContentText { get; set; }

        public string FileLocation { get; set; }

        public string FileName { get; set; }

        public string FileSize { get; set; }

        public bool IsLoading { get; set; }

        public ObservableCollection<LogItem> Logs { get; set; } = new ObservableCollection<LogItem>();

        public LogItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;

                // Null is stored but raises no notification and starts no load. Choosing the same
                // item again re-reads the file.
                if (_selectedItem == null)
                {
                    return;
                }

                RaisePropertyChanged("SelectedItem");

                SelectItem(_selectedItem);
            }
        }

        public ICommand SelectItemCommand
        {
            get { return _selectItemCommand ?? (_selectItemCommand = new RelayCommand(SelectCurrentItem, CanSelectCurrentItem)); }
        }

        private void SelectCurrentItem(object obj)
        {
            var selectedItem = obj as LogItem;

            if (selectedItem != null)
            {
                SelectedItem = selectedItem;
            }
        }

        private bool CanSelectCurrentItem(object obj)
        {
            return true;
        }

        private void ShowLoading(bool isLoading)
        {
            this.BeginInvoke(() =>
            {
                IsLoading = isLoading;
                RaisePropertyChanged("IsLoading");
            });
        }

        private void PopulateLogs()
        {
            this.BeginInvoke(() =>
            {
                // Cleared first so the list holds only this search's results.
                Logs.Clear();

                // Files from all three folders are merged into one list sorted by LastWriteTime,
                // newest first.
                var results = new LogsFinderInitializer().GetLogsInFolders(new[]
                {
                        LogsFinderInitializer.ExeLogs,
                        LogsFinderInitializer.CommonDocExports,
                        LogsFinderInitializer.CommonDocExportsLogs
                    })
                    .OrderByDescending(x => x.LastWriteTime)
                    .ToList();

                results.ForEach(x => Logs.Add(new LogItem(x.Name, x.FullName)));
                ShowLoading(false);
            });
        }

        private void SelectItem(LogItem selectedItem)
        {
            this.BeginInvoke(() =>
            {
                ShowLoading(true);
                // Example: picking A sets version 1, and picking B before A's read returns sets it
                // to 2. A's callback then sees 1 != 2 and discards its text, so B's content and
                // loading state win.
                int version = ++_selectVersion;

                FileName = selectedItem.FileName;
                FileLocation = selectedItem.FileLocation;

                try
                {
                    var file = new FileInfo(FileLocation);
                    // Converts bytes to megabytes: 3,145,728 bytes gives 3, which is formatted as
                    // "3.00 MB".
                    double length = file.Length / 1024d / 1024d;
                    FileSize = length.ToString("#,#.#0' MB'");
                }
                catch
                {
                    // Any failure reading the file's metadata, such as a missing path, shows
                    // "Unknown" instead of stopping the load.
                    FileSize = "Unknown";
                }

                ThreadPool.QueueUserWorkItem(s =>
                {
                    string contentText = GetContentText(selectedItem.FileLocation);
                    this.BeginInvoke(() =>
                    {
                        if (version != _selectVersion)
                        {
                            return;
                        }

                        // The four properties are notified only here, so a superseded selection
                        // updates nothing on screen. An empty read shows "Empty Log".
                        ContentText = string.IsNullOrEmpty(contentText) ? "Empty Log" : contentText;
                        ShowLoading(false);
                        RaisePropertiesChanges();
                    });
                });
            });
        }

        private void RaisePropertiesChanges()
        {
            RaisePropertyChanged("FileName");
            RaisePropertyChanged("FileLocation");
            RaisePropertyChanged("FileSize");
            RaisePropertyChanged("ContentText");
        }

        private string GetContentText(string fileLocation)
        {
            try
            {
                var fi = new FileInfo(fileLocation);
                using (StreamReader sr = fi.OpenText())
                {
                    string line;
                    var sb = new StringBuilder();
                    // Each line is re-terminated with CRLF, so mixed line endings come out uniform
                    // and the text ends with CRLF unless the file is empty.
                    while ((line = sr.ReadLine()) != null)
                    {
                        sb.Append(line + "\r\n");
                    }

                    return sb.ToString();
                }
            }
            catch (Exception ex)
            {
                // On failure a TextMessage is sent and the error is traced. The error text itself
                // becomes the content, so the viewer shows it rather than "Empty Log".
                string message = "Error Opening the file";
                MessageManager.Inst.Send(new InternalMessageEnvelope(new TextMessage(message), typeof(TextMessage)));
                LogExt.TraceLog(this, string.Format("Error Getting file data - {0}", ex.Message));
                return string.Format("The following error occurred retrieving the log contents: {0}", ex.Message);
            }
        }
    }
}
