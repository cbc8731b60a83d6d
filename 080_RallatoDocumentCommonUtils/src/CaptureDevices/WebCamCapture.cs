/*
 * Wraps each camera found by the Touchless CameraService as a capture device. Building
 * WebCamCaptureDeviceList enumerates the available cameras; DoDeviceAcquire opens
 * WebCamCaptureForm for the wrapped camera, and a non-empty returned path is raised as a single
 * image file-pointer document.
 */
using System;
using System.Collections.Generic;
using Touchless.Vision.Camera;
using Rallato.Document.CommonUtils.CaptureDevices.CaptureForms;
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.Common.Security;

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    /// <summary>
    /// This list simply obtains all webcams on the current system and converts it to a generic list of capture device objects
    /// </summary>
    public class WebCamCaptureDeviceList : List<WebCamCapture>
    {
        public WebCamCaptureDeviceList()
        {
            try
            {
                // If enumeration throws, the error is shown and the list keeps any cameras added
                // before the failure.
                foreach (Camera cam in CameraService.AvailableCameras)
                {
                    this.Add( new WebCamCapture( cam ) );
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
    }


    /// <summary>
    /// This capture device simply is a container for the touchless webcam device type and camera type object
    /// </summary>
    public class WebCamCapture:ICaptureDevice
    {
        private Camera camera;
        /// <summary>
        /// The camera's Name is used both as the device name and as the menu text.
        /// </summary>
        internal WebCamCapture(Camera cam)
        {
            this.camera = cam;
            this.DeviceName = cam.Name;
            this.MenuDescription = cam.Name;

            CheckRightRestriction = EPermission.NoPasswordRequired;
        }
        public string MenuDescription { get; set; }
        public string DeviceName { get; set; }
        public event DocumentsAcquired DocumentsAcquiredHandler;

        /// <summary>
        /// Always true; no availability check is made on the camera.
        /// </summary>
        public bool IsEnabled { get { return true; } }
        public bool RestrictAcqusitionToImageType { get { return true; } set { } }
        public void DoDeviceAcquire()
        {
            try
            {
                // The form returns a path string; null or empty means nothing was captured, and
                // then no event is raised.
                string image = WebCamCaptureForm.Launch(this.camera);
                if (!string.IsNullOrEmpty(image) && this.DocumentsAcquiredHandler != null)
                {
                    List<CapturedDocument> docs = new List<CapturedDocument>();
                    CapturedDocument document = new CapturedDocument( image, EDocumentFormat.Image, ECapturedObjectDataFormat.DocumentFormatIsAFilePointer );
                    docs.Add( document );
                    DocumentsAcquiredHandler( this.DeviceName, docs );
                }
            }
            catch (Exception e)
            {                
                // Failures from the form or the handler are written to the console and not
                // rethrown.
                Console.WriteLine( "error acquiring via direct show : " + e.Message );
            }
        }

        public EPermission CheckRightRestriction { get; set; }

        public bool AllowMultipleSelection { get { return false; } set { } }

        public bool ShowDeviceDefaultInUI { get { return false; }  set { } }
    }
}
