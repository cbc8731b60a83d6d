/*
 * Capture device that hands the current patient's picture to the handler as an in-memory image.
 * CurrentPatient must be set by the caller; IsEnabled is false unless that patient exists, is
 * valid and has a picture, and then DoDeviceAcquire does nothing.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.POAssist;
using Rallato.Common.Security;

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    /// <summary>
    /// This capture device imports the current patient's picture.
    /// </summary>
    public class PatPictCapture : ICaptureDevice
    {
        public const string PATIENT_PICTURE_DEVICENAME = "Import From Patient Picture";
        public string MenuDescription
        {
            get { return "Import from Patient &Picture..."; }
        }
        public string DeviceName
        {
            get { return PATIENT_PICTURE_DEVICENAME; }
        }
        public event DocumentsAcquired DocumentsAcquiredHandler;

        public bool IsEnabled
        {
            get 
            {
                // The null check comes first so that IsValid and HasPatientPicture are never read
                // on a missing patient.
                return this.CurrentPatient != null && this.CurrentPatient.IsValid && this.CurrentPatient.HasPatientPicture;
            }
        }
        public void DoDeviceAcquire()
        {
            if (this.IsEnabled && this.DocumentsAcquiredHandler != null)
            {
                if (this.CheckRightRestriction == EPermission.NoPasswordRequired || Shared.Legacy.Password.CheckRights(this.CheckRightRestriction))
                {
                    // DataFormatIsActualObject marks Data as the picture object returned by
                    // GetPatientPicture rather than a file path.
                    CapturedDocument document = new CapturedDocument( this.CurrentPatient.GetPatientPicture(), EDocumentFormat.Image, ECapturedObjectDataFormat.DataFormatIsActualObject );
                    List<CapturedDocument> docs = new List<CapturedDocument>();
                    docs.Add( document );
                    DocumentsAcquiredHandler( this.DeviceName, docs );
                }
            }
        }

        /// <summary>
        /// Fixed to true; the setter ignores assignments.
        /// </summary>
        public bool RestrictAcqusitionToImageType { get { return true; } set { } }
        
        public EPermission CheckRightRestriction { get; set; }

        /// <summary>
        /// Fixed to false, since only one picture is ever delivered.
        /// </summary>
        public bool AllowMultipleSelection { get { return false; } set { } }

        public bool ShowDeviceDefaultInUI { get; set; }

        public Patient CurrentPatient { get; set; }               
    }
}
