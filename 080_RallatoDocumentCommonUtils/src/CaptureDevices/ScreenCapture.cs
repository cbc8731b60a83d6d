using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using Rallato.Document.CommonUtils.CaptureDevices.CaptureForms;
using Rallato.Common.Security;
using Microsoft.Win32;
using Rallato.Shared.Forms;

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    /// <summary>
    /// This is the capture device relating to the in-process desktop capture device taking a screenshot of the screen.
    /// </summary>
    public class ScreenCapture : ICaptureDevice
    {
        internal const string DEVICE_NAME = "Screen Capture";

        #region Constructors

        public ScreenCapture()
        {
            this.IsEnabled = true;

            this.CheckRightRestriction = EPermission.NoPasswordRequired;
            this.ShowDeviceDefaultInUI = false;
        }

        #endregion Constructors

        #region Properties

        public string DeviceName
        {
            get { return DEVICE_NAME; }
        }

        public string MenuDescription
        {
            get { return "&Screen Capture..."; }
        }

        public event DocumentsAcquired DocumentsAcquiredHandler;

        #endregion Properties

        #region Public Methods

        public void DoDeviceAcquire()
        {
            if (this.IsEnabled)
            {
                if (this.CheckRightRestriction == EPermission.NoPasswordRequired || Shared.Legacy.Password.CheckRights(this.CheckRightRestriction))
                {
                    try
                    {
                        ScreenCaptureForm.Launch( this );
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine( "Error acquiring device : " + e.Message );
                    }
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Sets the default capture mode of the Snipping Tool to a rectangular snip.
        /// </summary>
        private static void SetSnippingToolToRectangularSnip()
        {
            // Writes to the user's Snipping Tool settings, so the change outlasts this program.
            Registry.SetValue( "HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\TabletPC\\Snipping Tool",
                               "CaptureMode",
                               2 ); // Rectangular snip
        }

        /// <summary>
        /// Returns false when the tool is already open or its program file is not found; otherwise
        /// blocks until it exits.
        /// </summary>
        private bool StartSnippingTool()
        {
            //clear the clipboard so that we don't accidentally use an old image
            Clipboard.Clear();

            if (this.CheckSnippingToolIsRunning())
            {
                //cancel - let them retry as we can't keep track of whether they opened SnippingTool from Right-click, or from File/Capture
                return false;
            }

            // Set the default capture mode for SnippingTool to a rectangle, as our window will be covering it anyway.
            SetSnippingToolToRectangularSnip();

            using (Process process = new Process())
            {
                process.EnableRaisingEvents = true;

                //run the snipping tool and capture to the clipboard
                string snipapp;
                // A 32-bit process on 64-bit Windows is redirected away from system32, so
                // sysnative is used to reach the 64-bit tool.
                if (Environment.Is64BitProcess)
                    snipapp = process.StartInfo.FileName = @"C:\Windows\system32\SnippingTool.exe";
                else
                    snipapp = process.StartInfo.FileName = @"C:\Windows\sysnative\SnippingTool.exe";
                if (File.Exists( snipapp ))
                {
                    process.StartInfo.Arguments = "/clip";
                    process.Start();
                    // This blocks the calling UI thread until the tool closes.
                    process.WaitForExit(); // wait until the user has captured the image and closed snipping tool
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        private bool CheckSnippingToolIsRunning()
        {
            if (Process.GetProcessesByName( "SnippingTool" ).Length != 0)
            {
                MessageBox.Show( " Please close Microsoft Snipping Tool and try again.",
                                 "MS SnippingTool.exe is already running",
                                 MessageBoxButtons.OK,
                                 MessageBoxIcon.Warning );
                return true;
            }
            else
                return false;
        }

        #endregion Private Methods

        #region Internal Methods

        /// <summary>
        /// Leverage the new ScreenCaptureExecuteController to do the screen capture stuff needed.
        /// </summary>
        internal void PerformLowLevelAcquire()
        {
            // Null when the user made no capture.
            Image image = ScreenCaptureExecuteController.ExecuteScreenCapture();

            if (image == null)
            {
                MessageBox.Show( "No Image Acquired." );
                return;
            }

            // The image object is passed on directly; the handler takes it over and it is marked
            // as JPEG.
            CapturedDocument document = new CapturedDocument( image, Rallato.Common.Documents.EDocumentFormat.Image, ECapturedObjectDataFormat.DataFormatIsActualObject );
            List<CapturedDocument> docs = new List<CapturedDocument>();
            docs.Add( document );

            // clear the clipboard so that we don't accidentally use an old image
            Clipboard.Clear();

            if (this.DocumentsAcquiredHandler != null)
            {
                this.DocumentsAcquiredHandler( this.DeviceName, docs );
            }
        }

        #endregion Internal Methods

        # region Properties

        public bool IsEnabled { get; set; }

        public bool RestrictAcqusitionToImageType { get { return true; } set { } }

        public EPermission CheckRightRestriction { get; set; }
        public bool AllowMultipleSelection { get { return true; } set { } }

        public bool ShowDeviceDefaultInUI { get; set; }

        # endregion Properties
    }
}
