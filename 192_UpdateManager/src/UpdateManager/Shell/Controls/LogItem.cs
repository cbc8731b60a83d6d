/*
 * Wraps one log file's display name and path for binding, and exposes two cached commands that
 * hand the path to Windows Explorer: one opens the file, the other opens its folder with the file
 * selected. Both commands can execute only while the file exists on disk.
 */
using RelayCommand = Rallato.Controls.WPF.MVVM.RelayCommand;
using Rallato.Updater.Core.Proxy;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;

namespace UpdateManager.Shell.Controls
{
    /// <summary>
    /// A class that wraps file information for the logs.
    /// </summary>
    internal class LogItem
    {
        #region Private Fields
        private ICommand _openFileLocationCommand;
        private ICommand _openFileCommand;
        #endregion Private Fields

        #region Constructor
        /// <summary>
        /// The second argument becomes FileLocation, the full path that the commands check and
        /// open.
        /// </summary>
        public LogItem(string fileName, string fileDesc)
        {
            FileName = fileName;
            FileLocation = fileDesc;
        }
        #endregion Constructor

        #region Public Properties
        public string FileLocation { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// Each command is built on first access and reused afterwards, so bindings always receive
        /// the same instance.
        /// </summary>
        public ICommand OpenFileLocationCommand => _openFileLocationCommand ?? (_openFileLocationCommand = new RelayCommand(OpenFileLocation, CanOpenFileLocation));

        public ICommand OpenFileCommand => _openFileCommand ?? (_openFileCommand = new RelayCommand(OpenFile, CanOpenFile));
        #endregion Public Properties

        #region Command Methods
        private bool CanOpenFile(object obj)
        {
            return File.Exists(FileLocation);
        }

        private void OpenFile(object obj)
        {
            Process.Start("explorer.exe", $"\"{FileLocation}\"");
        }

        private void OpenFileLocation(object obj)
        {
            if (File.Exists(FileLocation))
            {
                // The /select switch makes Explorer open the containing folder with this file
                // highlighted.
                Process.Start("explorer.exe", $"/select, \"{FileLocation}\"");
            }
        }
        #endregion Command Methods

        #region Private Methods
        private bool CanOpenFileLocation(object obj)
        {
            return File.Exists(FileLocation);
        }
        #endregion Private Methods
    }
}
