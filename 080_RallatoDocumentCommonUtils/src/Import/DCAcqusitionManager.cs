/*
 * Extends the standard acquisition manager with a folder-watch capture device and a device that
 * acquires from unfiled documents. The constructor runs the base setup first, then builds the
 * folder-watch device, configures it from device defaults, and subscribes the caller's notify
 * delegate to it. AllDevices creates any missing device on demand before listing them. The acquire
 * menu gets the unfiled and watched-folder buttons ahead of the inherited tools, and the unfiled
 * button is then marked as the start of a group.
 */
using System.Collections.Generic;
using Infragistics.Win.UltraWinToolbars;
using Rallato.POAssist;
using Rallato.POAssist.Documents;
using Multimedia = System.Drawing.Imaging;
using Rallato.Common.Security;
using Rallato.Document.CommonUtils.HelperForms;
using Rallato.Common.Documents;
using Rallato.Document.CommonUtils.CaptureDevices;
using Rallato.Common.UserDefs;
using Rallato.Document.CommonUtils.Settings;
using Rallato.Document.CommonUtils.Properties;
using POAssist = Rallato.POAssist;
using Rallato.Imaging;
using System.Windows.Forms;
using Rallato.Common;
using Persist;
using Pelnero.Common.Helpers;

namespace Rallato.Document.CommonUtils.Import
{
    public class DCAcqusitionManager : StandardAcqusitionManager
    {        
        public DCAcqusitionManager(DocumentsAcquired NotifyDelegate) : base(NotifyDelegate) 
        {
            // This must run before the subscription on the next line, because that line
            // dereferences FileWatchCaptureDevice.
            InitializeFileWatchDevice();
            this.FileWatchCaptureDevice.DocumentsAcquiredHandler += NotifyDelegate;
        }
        void InitializeFileWatchDevice()
        {
            if (this.FileWatchCaptureDevice == null)
            {
                this.FileWatchCaptureDevice = new FileWatchAcquire();
                // The defaults are looked up by the device's own name with no DocumentManager.
                DCDeviceDefaults defaults = this.GetDeviceDefaults(FileWatchCaptureDevice.DeviceName, null);
                FileWatchCaptureDevice.CheckRightRestriction = EPermission.DocCenterAcquire;
                FileWatchCaptureDevice.AllowMultipleSelection = true;
                FileWatchCaptureDevice.RestrictAcqusitionToImageType = false;
                // The device is always created, but watching starts only when the configured scan
                // directory is non-blank and exists on disk.
                if (!string.IsNullOrWhiteSpace(defaults.ScanDirectory) && System.IO.Directory.Exists(defaults.ScanDirectory))
                {
                    this.FileWatchCaptureDevice.SetWatcherProps(EScannerAcquireMode.UseFileWatcher, defaults.ScanDirectory, defaults.FileDelay);
                    // SendAllStrayFilesToUnfiled is called only after the watcher has been pointed
                    // at the directory.
                    this.FileWatchCaptureDevice.SendAllStrayFilesToUnfiled(null);
                }
            }
        }
        public FileWatchAcquire FileWatchCaptureDevice
        {
            get;
            set;
        }
        public FromUnfiledCapture UnfiledCaptureDevice
        {
            get;
            set;
        }
        /// <summary>
        /// A new list is built on every read, so callers get a snapshot; missing patient-picture,
        /// folder-watch and unfiled devices are created here before listing.
        /// </summary>
        public override List<ICaptureDevice> AllDevices
        {
            get
            {
                List<ICaptureDevice> allDevices = new List<ICaptureDevice>()
                { FileCaptureDevice, ClipboardCaptureDevice,};
                if (this.PatientPictureDevice == null)
                {
                    InitializePatientPictureDevice();
                }
                allDevices.Add(this.PatientPictureDevice);
                allDevices.Add(this.ScreenCaptureDevice);
                if (this.FileWatchCaptureDevice == null)
                {
                    InitializeFileWatchDevice();
                }
                allDevices.Add(this.FileWatchCaptureDevice);
                if (UnfiledCaptureDevice == null)
                {
                    InitializeUnfiledDevice();
                }              
                if (_scannerDevices != null)
                {
                    allDevices.AddRange(_scannerDevices);
                }
                if (_webcamDevices != null)
                {
                    allDevices.AddRange(_webcamDevices);
                }               
                return allDevices;
            }
        }      
        /// <summary>
        /// Order matters: the two buttons are created first, then the base override adds the
        /// patient-picture button and the inherited tools, and only after that are the group flags
        /// set.
        /// </summary>
        public override void PopulateInfragisticsAcquireMenu(UltraToolbarsManager toolbarManager, PopupMenuTool menurootNode, UltraToolbar acquireToolbar)
        {
            ButtonTool unfiledTool = CreateButtonTool(UnfiledCaptureDevice, toolbarManager, menurootNode, acquireToolbar, "AcquireMenu", Resources.unfiled, Resources.unfiled);
                       
            //Create tool for selecting a Watched Folder
            CreateButtonTool(FileWatchCaptureDevice, toolbarManager, menurootNode, acquireToolbar, "AcquireMenu", Resources.acquireFolder, Resources.acquireFolder);            
            base.PopulateInfragisticsAcquireMenu(toolbarManager, menurootNode, acquireToolbar);
            // The unfiled tool is looked up by its Key in both the menu and the toolbar, so that
            // key must exist in both collections after the calls above.
            menurootNode.Tools[unfiledTool.Key].InstanceProps.IsFirstInGroup = true;
            acquireToolbar.Tools[unfiledTool.Key].InstanceProps.IsFirstInGroup = true;
        }        
        /// <summary>
        /// Creates the device only once; a second call leaves an existing instance untouched.
        /// </summary>
        internal void InitializeUnfiledDevice()
        {
            if (this.UnfiledCaptureDevice == null)
            {
                UnfiledCaptureDevice = new FromUnfiledCapture();                
                UnfiledCaptureDevice.RestrictAcqusitionToImageType = false;
                UnfiledCaptureDevice.CheckRightRestriction = EPermission.DocCenterAcquire;
                UnfiledCaptureDevice.AllowMultipleSelection = true;
            }
        }
    }
}
