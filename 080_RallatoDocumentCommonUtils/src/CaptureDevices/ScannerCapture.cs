/*
 * Provides one ScannerCapture per scanner, with the list filled by
 * QuickScanForm.PopulateScannerCaptureDeviceList when it is constructed. DoDeviceAcquire launches
 * QuickScanForm with the device; the form reports scanned image paths back through
 * OnImagesAcquired, which wraps each one as an image file pointer and raises
 * DocumentsAcquiredHandler. Because the constructor is internal, devices come only from code in
 * this assembly, such as the form filling the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Document.CommonUtils.CaptureDevices.CaptureForms;
using Rallato.Common.Documents;
using Rallato.Common.Security;

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    /// <summary>
    /// This list holds a capture device for each scanner available on the current system
    /// </summary>
    public class ScannerCaptureDeviceList : List<ScannerCapture>
    {
        public ScannerCaptureDeviceList()
        {
            // The list is populated in its constructor, so a new list reflects the scanners found
            // at that moment.
            QuickScanForm.PopulateScannerCaptureDeviceList(this);
        }
    }

    /// <summary>
    /// This capture device acquires images from a scanner through the quick scan form
    /// </summary>
    public class ScannerCapture : ICaptureDevice
    {
        /// <summary>
        /// Scanners allow multiple selection by default, unlike the single-file import device.
        /// </summary>
        internal ScannerCapture(string deviceName, string menuDescription)
        {
            this.DeviceName = deviceName;
            this.MenuDescription = menuDescription;
            this.IsEnabled = true;
            this.AllowMultipleSelection = true;
            this.RestrictAcqusitionToImageType = true;
            this.CheckRightRestriction = EPermission.NoPasswordRequired;
            this.ShowDeviceDefaultInUI = false;
        }
        public string DeviceName { get; set; }
        public string MenuDescription { get; set; }
        public bool IsEnabled { get; set; }

        public event DocumentsAcquired DocumentsAcquiredHandler;

        public void DoDeviceAcquire()
        {
            if(this.IsEnabled && this.DocumentsAcquiredHandler != null)
            {
                try
                {
                    if (this.CheckRightRestriction == EPermission.NoPasswordRequired || Shared.Legacy.Password.CheckRights(this.CheckRightRestriction))
                    {
                        // Exceptions from the permission check or the form are written to the
                        // console and not rethrown.
                        QuickScanForm.Launch( this );
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine( e.Message + "\n" );
                }
            }
        }

        public bool RestrictAcqusitionToImageType { get; set; }

        public EPermission CheckRightRestriction { get; set; }

        public bool AllowMultipleSelection { get; set; }

        public bool ShowDeviceDefaultInUI { get; set; }
        
        /// <summary>
        /// Called back by the scan form; an empty list or a missing handler raises nothing, and the
        /// list itself must not be null.
        /// </summary>
        internal void OnImagesAcquired(List<string> acquiredImages)
        {
            if (acquiredImages.Count > 0 && this.DocumentsAcquiredHandler != null)
            {
                List<CapturedDocument> docs = new List<CapturedDocument>();
                foreach (string image in acquiredImages)
                {
                    // Each path becomes one image document whose Data is the path string.
                    docs.Add( new CapturedDocument( image, EDocumentFormat.Image, ECapturedObjectDataFormat.DocumentFormatIsAFilePointer ) );
                }

                this.DocumentsAcquiredHandler( this.DeviceName, docs );
            }
        }
    }        
}
