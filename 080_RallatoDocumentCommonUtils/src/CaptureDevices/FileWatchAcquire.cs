using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Timers;
using Rallato.Common.Documents;
using Rallato.Common.Security;
using Rallato.Document.CommonUtils.Import;
using Rallato.POAssist.Documents;
using Rallato.Shared.Legacy;

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    /// <summary>
    /// Watches a folder and sends new files on as acquired documents. Images are gathered into one
    /// batch until no new image has arrived for the timer delay.
    /// </summary>
    public class FileWatchAcquire : ICaptureDevice,IDisposable
    {
        internal static string DEVICE_NAME = "Auto File Acquire";
        private FileSystemWatcher _fileWatcher;
        EScannerAcquireMode AcquireMode { get; set; }
        int TimerDelay { get; set; }
        public string AcquirePath { get;  set; }
        readonly Timer _timer;
        readonly List<string> _fileNames = new List<string>();

        public FileWatchAcquire()
        {
            _timer = new Timer();
            _timer.Elapsed += new ElapsedEventHandler(TimerExpired);
        }
 

        /// <summary>
        /// Checks the stored scan directory, not AcquirePath. A blank or missing directory means
        /// the device is not set up.
        /// </summary>
        public bool DeviceHasBeenSetup()
        {
            //Validate the setup of the deucment
            bool hasBeenSetup = true;
            DCDeviceDefaults deviceDefaults = new DCDeviceDefaults(DeviceName, null);
            if (string.IsNullOrWhiteSpace(deviceDefaults.ScanDirectory) || !Directory.Exists(deviceDefaults.ScanDirectory))
            {
                hasBeenSetup = false;
            }
            
            return hasBeenSetup;
        }

        /// <summary>
        /// Imports every known-format file already in the watched folder as unfiled, then deletes
        /// it once its document is created. Unknown formats stay in place.
        /// </summary>
        public void SendAllStrayFilesToUnfiled(DocumentManager man)
        {

            //If no directory (not having an AutoAcquire Folder defined for the device is not a problem)
            DCDocumentAttachment newDocument = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(this.AcquirePath)  && Directory.Exists(this.AcquirePath))
                {
                    if (man == null)
                    {
                        man = new DocumentManager();
                    }

                    //First load the existing files in the directory into the DC's unfiled section
                    string[] files = Directory.GetFiles(this.AcquirePath);
                    foreach (string file in files)
                    {
                        POAssist.DBOpResult result = null;
                        EDocumentFormat format = FromFileCapture.GetDocumentFormat(file);
                        if (format == EDocumentFormat.Image)
                        {
                            result = man.CreateUnfiledImageDocument(file, out newDocument, "Stray document sent to unfiled", EImageOrientation.Outer);
                        }
                        else if (format != EDocumentFormat.Undefined)
                        {
                            result = man.CreateNewOLEDocument(file, format, out newDocument,
                                          man.FirstSelectableCategory, "Stray Scanned Document sent to unfiled");
                        }
                        if (result != null && result.OperationSuccessful)
                        {
                            // Deleted only once its document is created; a file that failed stays
                            // for the next start. An exception stops the rest of the loop.
                            File.Delete(file);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("There was a problem gathering the stray documents in the autoacquire folder. : " + e.Message);
            }
        }

        public event DocumentsAcquired DocumentsAcquiredHandler;

        public string DeviceName
        {
            get
            {
                return DEVICE_NAME;
            }
        }

        public bool IsEnabled
        {
            get
            {
                return true;
            }
        }
        public bool RestrictAcqusitionToImageType { get; set; }

        public void DoDeviceAcquire()
        {
            //CHek the file watch return 
            lock (this)
            {
                // Stops a pending batch timer so the batch is not sent twice.
                _timer.Stop(); //Stop the timer so we don't have any overlap in processing

                //Check right restriction
				if (DocumentsAcquiredHandler != null && IsEnabled && ((this.CheckRightRestriction == (EPermission)(-1)) || Password.CheckRights(this.CheckRightRestriction)))
				{
					List<CapturedDocument> docs = new List<CapturedDocument>();
					foreach (string fileName in _fileNames)
					{
						if (File.Exists(fileName))
						{
							EDocumentFormat docFormat = FromFileCapture.GetDocumentFormat(fileName);

							//Add the document  object if we got valid format(even WMV for now)
							if (docFormat != EDocumentFormat.Undefined)
							{
								docs.Add(new CapturedDocument(fileName, docFormat, ECapturedObjectDataFormat.DocumentFormatIsAFilePointer));
							}
						}
					}
					// Documents go to the handler's UI thread through CrossInvoke.
					if (docs.Count > 0)
						CrossInvoker.CrossInvoke(DocumentsAcquiredHandler, DeviceName, docs);

					// Every listed file is deleted after the send, including files skipped for
					// unknown format.
					foreach (string fileName in _fileNames)
					{
                        try
                        {
                            File.Delete(fileName);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("Unable to delete auto-acquire file " + fileName + " a duplicate entry will likely be sent to unfiled documents :" + e.Message);
                        }
					}

					ClearFileList();
				}
            }

        }
        public string MenuDescription
        {
            get
            {
                return "Auto Di&rectory File Acquire...";
            }
        }

        public EPermission CheckRightRestriction { get; set; }

        public bool AllowMultipleSelection { get; set; }


        public bool ShowDeviceDefaultInUI { get; set; }

        internal void SetWatcherProps(EScannerAcquireMode eMode, string path , int delayTime)
        {
            // Seconds are turned into milliseconds. For example, 0 becomes 1, which is below 1000,
            // so no watcher starts; 5 becomes 5001.
            TimerDelay = (delayTime * 1000) + 1; // Add one in case the timer is ever set to zero
            _timer.Stop();
            // Clears AcquirePath first, so a failed setup leaves the device with no path.
            ReleaseCurrentWatcher();

            if (!string.IsNullOrWhiteSpace(path) && Directory.Exists(path))
            {
                if (eMode == EScannerAcquireMode.UseFileWatcher)
                {
                    //only set up a watcher if the time is at least initialized to something VALID.
                    if (TimerDelay >= 1000)
                    {
                        this.AcquireMode = eMode;
                        this.AcquirePath = path;
                        _timer.Interval = (double)(TimerDelay);
                        //New Filewatcher
                        _fileWatcher = new FileSystemWatcher(path)
                        {
                            EnableRaisingEvents = true,
                            Filter = "*.*"
                        };
                        _fileWatcher.Created += new FileSystemEventHandler(FileWatcher_FileCreated);
                    }
                }
            }
        }

        private void ReleaseCurrentWatcher()
        {
            this.AcquirePath = string.Empty;
            if (_fileWatcher != null)
            {
                _fileWatcher.Created -= new FileSystemEventHandler(FileWatcher_FileCreated);
                _fileWatcher.EndInit();
                _fileWatcher.Dispose();
                _fileWatcher = null;
            }
        }

        private void AddFileToList(string fileName)
        {
            lock (this)
            {
                this._fileNames.Add(fileName);
            }
        }

        private void ClearFileList()
        {
            lock (this)
            {
                this._fileNames.Clear();
            }
        }

        #region file watch methods

        void FileWatcher_FileCreated(object sender, FileSystemEventArgs e)
        {
            //Only so one thing can happen at a time
            lock (this)
            {
                if (e.ChangeType == WatcherChangeTypes.Created)
                {
                    string extension = (Path.GetExtension(e.FullPath) ?? string.Empty).ToUpper();
                    // Only extensions in SUPPORTED_EXTENSIONS, compared in upper case, are acted
                    // on.
                    if (DCDocument.SUPPORTED_EXTENSIONS.Any(extension.Equals))
                    {
                        _timer.Stop();
                        _timer.Interval = TimerDelay;

                        //If its an image, then we need to gather the all the files,place on our internal list
                        //and wait for our timer to expire before moving on.  This is because in the scanning world
                        //a scanner will scan and write each page as an image.  We need to get teh whole batch
                        //at once
                        if (FromFileCapture.GetDocumentFormat(e.Name) == EDocumentFormat.Image)
                        {
                            AddFileToList(e.FullPath);
                            // Every new image restarts the countdown, so the batch goes out one
                            // delay after the last page.
                            _timer.Start();
                        }
                        else
                        {
                            //If we have file(s) wating to go as documents, send them along now so we are 
                            //MOSTLY assured we have the document that has arrived before the image
                            if (this._fileNames.Count > 0) DoDeviceAcquire();

                            ClearFileList();
                            AddFileToList(e.FullPath);
                            DoDeviceAcquire();
                        }
                    }
                }
            }
        }

        #endregion

        #region osto acquire methods
        /// <summary>
        /// Runs on a pool thread; DoDeviceAcquire takes the lock.
        /// </summary>
        private void TimerExpired(object sender, ElapsedEventArgs e)
        {
            _timer.Stop();
            _timer.Interval = TimerDelay;
            DoDeviceAcquire();
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            ReleaseCurrentWatcher();
        }

        #endregion
    }
}
