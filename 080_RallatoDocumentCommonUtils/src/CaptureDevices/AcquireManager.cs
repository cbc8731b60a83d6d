/*
 * Builds the acquire commands for an Infragistics toolbar and routes their clicks to capture
 * devices. The constructor creates the file, clipboard and screen devices plus the scanner and
 * webcam lists, and wires each of them to the caller's DocumentsAcquired delegate and rights
 * setting. AllDevices gathers them all so a property can be set on every device at once.
 * PopulateInfragisticsAcquireMenu must run before UpdateAcquireFromClipboardMenuState, because it
 * creates the tools keyed by each DeviceName and tags each tool with its device. Clicks reach
 * AcquireMenu_ToolClicked, which saves the clicked key in app settings. AcquireMenu_RootClicked
 * reads that key back to choose the device behind the split button.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Security;
using Infragistics.Win.UltraWinToolbars;

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    public class AcquireManager
    {

        #region Constructors
        /// <summary>
        /// Key of the shared popup that holds the scanner and webcam tools; CreateScannerPopup
        /// looks it up so that repeated menu builds reuse one popup.
        /// </summary>
        const string SCANNER_ROOT_KEY = "From Device:";

        /// <summary>
        /// Capture Devices
        /// </summary>
        protected  ScannerCaptureDeviceList _scannerDevices;
        /// <summary>
        /// Both lists are filled once in the constructor, then read by AllDevices,
        /// CreateScannerPopup and AcquireMenu_RootClicked.
        /// </summary>
        protected WebCamCaptureDeviceList _webcamDevices;

        /// <summary>
        /// Constructor 
        /// </summary>
        public AcquireManager(DocumentsAcquired NotifyDelegate, EPermission eRightsRestriction, bool RestrictAcqusitionToImageType,bool defaultMultipleSelectionState = false)
        {
            //Default device lists
            _scannerDevices = new ScannerCaptureDeviceList();
            _webcamDevices = new WebCamCaptureDeviceList();


            // Scanners get the same four settings as the clipboard and file devices below, while
            // the webcams at the end get only the delegate and the rights check.
            foreach (ScannerCapture device in _scannerDevices)
            {
                device.DocumentsAcquiredHandler += NotifyDelegate;
                device.RestrictAcqusitionToImageType = RestrictAcqusitionToImageType;

                device.CheckRightRestriction = eRightsRestriction;
                device.AllowMultipleSelection = defaultMultipleSelectionState;
            }

            ClipboardCaptureDevice = new ClipboardCapture();
            ClipboardCaptureDevice.DocumentsAcquiredHandler += NotifyDelegate;
            ClipboardCaptureDevice.RestrictAcqusitionToImageType = RestrictAcqusitionToImageType;
            ClipboardCaptureDevice.CheckRightRestriction = eRightsRestriction;
            ClipboardCaptureDevice.AllowMultipleSelection = defaultMultipleSelectionState;

            FileCaptureDevice = new FromFileCapture();
            FileCaptureDevice.DocumentsAcquiredHandler += NotifyDelegate;
            FileCaptureDevice.RestrictAcqusitionToImageType = RestrictAcqusitionToImageType;
            FileCaptureDevice.CheckRightRestriction = eRightsRestriction;
            FileCaptureDevice.AllowMultipleSelection = defaultMultipleSelectionState;

            ScreenCaptureDevice = new ScreenCapture();
            ScreenCaptureDevice.DocumentsAcquiredHandler += NotifyDelegate;
            ScreenCaptureDevice.RestrictAcqusitionToImageType = RestrictAcqusitionToImageType;
            ScreenCaptureDevice.CheckRightRestriction = eRightsRestriction;
            // Screen capture always starts in single selection, whatever
            // defaultMultipleSelectionState says; only the AllowMulitpleAcqustion setter changes
            // it later.
            ScreenCaptureDevice.AllowMultipleSelection = false;

            foreach (WebCamCapture device in _webcamDevices)
            {
                device.DocumentsAcquiredHandler += NotifyDelegate;
                device.CheckRightRestriction = eRightsRestriction;                
            }

            // This call must come after the three single devices are assigned. AllDevices adds
            // those properties to its list, and the loop would dereference a null entry if they
            // were still unset.
            ShowDeviceDefaultsInUI(false);
        }

        public ClipboardCapture ClipboardCaptureDevice {get; set;}

        public FromFileCapture FileCaptureDevice { get; set; }

        public ScreenCapture ScreenCaptureDevice { get; set; }

        public WebCamCapture WebCamCaptureDevice { get; set; }


        public void UpdateAcquireFromClipboardMenuState(UltraToolbarsManager toolBarManager)
        {
            // Relies on PopulateInfragisticsAcquireMenu having added a tool keyed by the clipboard
            // DeviceName; IsEnabled re-reads the clipboard's current contents on each call.
            toolBarManager.Tools[ClipboardCaptureDevice.DeviceName].SharedProps.Enabled = ClipboardCaptureDevice.IsEnabled;
           
        }

        /// <summary>
        /// Turns the image-only restriction on for every device in AllDevices; nothing in this
        /// class turns it back off.
        /// </summary>
        public void RestrictAcqusitionToImageType()
        {
            foreach (ICaptureDevice device in AllDevices)
            {
                device.RestrictAcqusitionToImageType = true;
            }
        }

        /// <summary>
        /// Builds a fresh list on each get, in the order file, clipboard, screen, scanners,
        /// webcams, so callers can change the list without touching the fields. The property is
        /// virtual so a subclass can add its own devices to the bulk updates.
        /// </summary>
        public virtual List<ICaptureDevice> AllDevices
        {
            get
            {
                List<ICaptureDevice> retVal = new List<ICaptureDevice>();

                retVal.Add(FileCaptureDevice);
                retVal.Add(ClipboardCaptureDevice);
                retVal.Add(ScreenCaptureDevice);

                if (_scannerDevices != null)
                {
                    retVal.AddRange(_scannerDevices);
                }
                if (_webcamDevices != null)
                {
                    retVal.AddRange(_webcamDevices);
                }
                return retVal;
            }
        }
        #endregion

        /// <summary>
        /// Write-only; pushes the value to every device, including screen capture, which the
        /// constructor forced to false.
        /// </summary>
        public bool AllowMulitpleAcqustion
        {
            set
            {
                foreach (ICaptureDevice device in AllDevices)
                {
                    device.AllowMultipleSelection = value;
                }
            }
        }

		#region public method
        /// <summary>
        /// Creates a menu for the client to ultra toolbar BUT does not add it to the tool bar manager 
        /// </summary>
        /// <param name="toolbarManager"></param>
        /// <param name="menurootNode"></param>
        /// <param name="acquireToolbar"></param>
        public virtual void PopulateInfragisticsAcquireMenu(UltraToolbarsManager toolbarManager ,PopupMenuTool menurootNode, UltraToolbar acquireToolbar )
        {

            // The root menu's category, or null when there is no root menu, is applied to the
            // three button tools; the scanner popup keeps a category of its own.
            string categoryName = null;
            if (menurootNode != null)
                categoryName = menurootNode.SharedProps.Category;

            //So we can perform non-device specific actions.
            CreateButtonTool(ScreenCaptureDevice, toolbarManager, menurootNode, acquireToolbar, categoryName, Rallato.Document.CommonUtils.Properties.Resources.Screen_Capture, Rallato.Document.CommonUtils.Properties.Resources.Screen_Capture);
            // Each call inserts its tool at index 0, so the final order is the reverse of the
            // calls: scanner popup first, then file, clipboard and screen capture.
            CreateButtonTool(ClipboardCaptureDevice, toolbarManager, menurootNode, acquireToolbar, categoryName, Properties.Resources.pasteStandard_22,Properties.Resources.pasteStandard_32);
            CreateButtonTool(FileCaptureDevice, toolbarManager, menurootNode, acquireToolbar, categoryName, Properties.Resources.importFile22, Properties.Resources.importFile22);
        
            //Scanner popup
            CreateScannerPopup(toolbarManager , menurootNode , acquireToolbar);
        }

        
        /// <summary>
        /// Creates or reuses the tool keyed by device.DeviceName, and on every call refreshes its
        /// caption, category, device tag and enabled state. Images are set, and the tool is placed
        /// in the root menu and toolbar, only when the tool is newly created, so a second menu
        /// build does not insert the same key twice. Errors are written to the console, and the
        /// tool reached so far is returned, which may be null.
        /// </summary>
        protected ButtonTool CreateButtonTool(ICaptureDevice device, UltraToolbarsManager ultratoolbarManager , PopupMenuTool menurootNode, UltraToolbar acquireToolbar, string categoryName, System.Drawing.Bitmap smallImage, System.Drawing.Bitmap largeImage  )
        {
            string key = device.DeviceName;
            bool wasNewToolBarTool = false;
            ButtonTool buttonTool = null;
            try
            {
                if (ToolExists(ultratoolbarManager.Tools, key))
                {
                    buttonTool = (ButtonTool)ultratoolbarManager.Tools[key];
                }
                if (buttonTool == null)
                {
                    buttonTool = new ButtonTool(key);
                    wasNewToolBarTool = true;
                }

                buttonTool.SharedProps.Caption = device.MenuDescription;
                buttonTool.SharedProps.Category = categoryName;
                // AcquireMenu_ToolClicked reads this tag to find the device to run.
                buttonTool.SharedProps.Tag = device;
                buttonTool.SharedProps.Enabled = device.IsEnabled;

                // Removed before it is attached, so a reused tool keeps a single handler and one
                // click starts the acquire once.
                buttonTool.ToolClick -= new ToolClickEventHandler(AcquireMenu_ToolClicked);
                buttonTool.ToolClick += new ToolClickEventHandler(AcquireMenu_ToolClicked);

                if (wasNewToolBarTool)
                {
                    if (smallImage != null)
                    {
                        Infragistics.Win.Appearance smallAppearance = new Infragistics.Win.Appearance();
                        buttonTool.SharedProps.AppearancesSmall.Appearance = smallAppearance;
                        smallAppearance.Image = smallImage;
                    }

                    if (largeImage != null)
                    {
                        Infragistics.Win.Appearance largeAppearance = new Infragistics.Win.Appearance();
                        buttonTool.SharedProps.AppearancesLarge.Appearance = largeAppearance;

                        largeAppearance.Image = largeImage;
                    }

                    if( !ToolExists(ultratoolbarManager.Tools, key))
                        ultratoolbarManager.Tools.Add(buttonTool);

                    if (menurootNode != null)
                        menurootNode.Tools.InsertTool(0, key);
                    if (acquireToolbar != null)
                        acquireToolbar.Tools.InsertTool(0, key);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Error creating the toolbar " + e.Message);
            }

            return buttonTool;
        }

        /// <summary>
        /// Just a simple utility to ensure the device.DO not crash here
        /// </summary>
        /// <param name="tools"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private bool ToolExists(RootToolsCollection tools, string key)
        {
            // A linear scan that matches keys with case-sensitive string equality; callers use it
            // so they index or add tools only after learning whether the key is present.
            foreach (ToolBase tool in tools)
            {
                if (tool.Key == key)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Sets ShowDeviceDefaultInUI on every device from AllDevices; the constructor calls it
        /// with false.
        /// </summary>
        public void ShowDeviceDefaultsInUI(bool useDefaults)
        {
            foreach (ICaptureDevice device in AllDevices)
            {
                device.ShowDeviceDefaultInUI = useDefaults;
            }
        }

		#endregion

        #region private methods

        /// <summary>
        /// Make sure we haven't already create dthe scanners toolbars
        /// </summary>
        /// <param name="ultraToolbarManager"></param>
        /// <param name="menurootNode"></param>
        /// <param name="acquireToolbar"></param>
		private PopupMenuTool CreateScannerPopup(UltraToolbarsManager ultraToolbarManager ,PopupMenuTool menurootNode, UltraToolbar acquireToolbar)
        {
            PopupMenuTool scannerPopup = null;

            bool wasNewToolBarTool = false;

            // A popup already registered under SCANNER_ROOT_KEY is reused and keeps its category.
            // A new popup is added to the manager at once and gets the fixed category AcquireMenu
            // plus the acquire images.
            if (ToolExists(ultraToolbarManager.Tools, SCANNER_ROOT_KEY))
            {
                scannerPopup = (PopupMenuTool)ultraToolbarManager.Tools[SCANNER_ROOT_KEY];
            }
            string category;
            if (scannerPopup == null)
            {
                scannerPopup = new PopupMenuTool(SCANNER_ROOT_KEY);
                wasNewToolBarTool = true;
                ultraToolbarManager.Tools.Add(scannerPopup);
                category = "AcquireMenu";
            }
            else
            {
                category = scannerPopup.SharedProps.Category;
            }

            try
            {
                if (wasNewToolBarTool)
                {
                    Infragistics.Win.Appearance smallAppearance = new Infragistics.Win.Appearance();
                    Infragistics.Win.Appearance largeAppearance = new Infragistics.Win.Appearance();

                    largeAppearance.Image = Properties.Resources.acquire;
                    scannerPopup.SharedProps.AppearancesLarge.Appearance = largeAppearance;

                    smallAppearance.Image = Properties.Resources.acquire22;
                    scannerPopup.SharedProps.AppearancesSmall.Appearance = smallAppearance;
                }
                
                scannerPopup.SharedProps.Caption = "From &Device";
                scannerPopup.SharedProps.Category = category;
                // With a separate drop-down arrow, the arrow opens the device list and the main
                // part of the popup can be clicked on its own; that click is handled by
                // AcquireMenu_RootClicked below.
                scannerPopup.DropDownArrowStyle = DropDownArrowStyle.SeparateDropDown;

                //Add the scanning device children
                foreach (ScannerCapture device in _scannerDevices)
                {
                    try
                    {
                        // Passing null for the root and toolbar means the device tool is only
                        // registered with the manager and then listed inside this popup. The
                        // per-device try keeps one failing device from stopping the others.
                        CreateButtonTool(device, ultraToolbarManager, null, null, category, null, null);

                        //Scanner toolbar
                        scannerPopup.Tools.AddTool(device.DeviceName);
                    }
                    catch (Exception e)
                    {
                        System.Console.WriteLine("Invalid or scanning corrupted device not registered." + e.Message);
                    }
                }

                //Add the cameras 

               
                foreach (WebCamCapture device in _webcamDevices)
                {
                    try
                    {
                        CreateButtonTool(device, ultraToolbarManager, null, null, category, null, null);
                        //Scanner toolbar
                        scannerPopup.Tools.AddTool(device.DeviceName);
                    }
                    catch (Exception e)
                    {
                        System.Console.WriteLine("Invalid or scanning corrupted device not registered." + e.Message);
                    }
                }
                
                
                // Enabled when any scanner or webcam exists; for example, zero scanners and one
                // webcam gives 0 + 1 > 0, so the popup is enabled.
                scannerPopup.SharedProps.Enabled = _scannerDevices.Count + _webcamDevices.Count > 0 ;
                // Like the button handlers, this is removed before it is attached, so an existing
                // popup keeps a single handler.
                scannerPopup.ToolClick -= new ToolClickEventHandler(AcquireMenu_RootClicked);
                scannerPopup.ToolClick += new ToolClickEventHandler(AcquireMenu_RootClicked);

                if (acquireToolbar != null)
                    acquireToolbar.Tools.InsertTool(0, scannerPopup.Key);
                if (menurootNode != null)
                    menurootNode.Tools.InsertTool(0, scannerPopup.Key);
            }
            catch (Exception e)
            {
                System.Console.WriteLine("Error Setting up acquire menu : " + e.Message);
            }
            return scannerPopup;
        }


        /// <summary>
        /// Event Handlers
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AcquireMenu_RootClicked(object sender, ToolClickEventArgs e)
        {
            // Runs only when at least one scanner exists. Scanner 0 is the default, replaced by
            // any scanner or webcam whose DeviceName equals the last clicked key. The webcam loop
            // runs after the scanner loop, so a webcam with the same name wins. An empty or
            // unmatched setting keeps scanner 0.
            if (_scannerDevices.Count > 0)
            {
                ICaptureDevice scanner = _scannerDevices[0];
                string last = Rallato.Shared.Nondb.RegFuncs.GetAppSettingsString("DocCenter", "LastScannerDevice","");
                if (last != "")
                {
                    foreach (ScannerCapture cd in _scannerDevices)
                    {
                        if (cd.DeviceName == last)
                        {
                            scanner = cd;
                            break;
                        }
                    }

                    foreach (WebCamCapture cd in _webcamDevices)
                    {
                        if (cd.DeviceName == last)
                        {
                            scanner = cd;
                            break;
                        }
                    }
                }

                scanner.DoDeviceAcquire();
            }
        }
		void AcquireMenu_ToolClicked(object sender, ToolClickEventArgs e)
        {

			if(e.Tool.SharedProps.Tag is  ICaptureDevice)
            {
                ICaptureDevice cd = e.Tool.SharedProps.Tag as ICaptureDevice;
                // Saved for every device clicked, including clipboard and file. The key equals
                // DeviceName because CreateButtonTool keys tools that way, which lets
                // AcquireMenu_RootClicked match it.
                Rallato.Shared.Nondb.RegFuncs.WriteAppSettings("DocCenter", "LastScannerDevice", e.Tool.Key);
                // The file-watch device opens its setup form instead of acquiring; the as-cast
                // passes null when this manager is not a DCAcqusitionManager.
                if (cd is FileWatchAcquire )
                {
                    HelperForms.SetupForms.DeviceDefaultSetupForm.Launch(cd, this as Import.DCAcqusitionManager,null);
                }
                else
                {
                    cd.DoDeviceAcquire();
                }
            }
        }
        #endregion
    }
}
