/*
 * Capture device that opens UnfiledForm, passing itself, so the user can pick existing unfiled
 * documents. DoDeviceAcquire checks only IsEnabled and the permission before launching; unlike the
 * file device, it does not require an attached handler first.
 */
using System;
using Rallato.Document.CommonUtils.CaptureDevices;
using Rallato.Document.CommonUtils.CaptureDevices.CaptureForms;
using Rallato.Shared.Legacy;

namespace Rallato.Document.CommonUtils.CaptureDevices
{
    /// <summary>
    /// This capture device lets the user pick existing unfiled documents through the unfiled documents form.
    /// </summary>
    public class FromUnfiledCapture:ICaptureDevice 
    {


        internal const string UNFILED_DEVICE_NAME = "Unfiled Documents";
        public string MenuDescription
        {
            get { return "&Unfiled Documents..."; }
        }
        public string DeviceName
        {
            get { return UNFILED_DEVICE_NAME; }
        }
        public event DocumentsAcquired DocumentsAcquiredHandler;

        public bool IsEnabled
        {
            get
            {                
                return true;
            }
            // The setter discards its value, so IsEnabled always reads true.
            set { }
        }

        /// <summary>
        /// Always reports false; assignments are ignored.
        /// </summary>
        public bool RestrictAcqusitionToImageType { get { return false; } set { } }

        public Rallato.POAssist.Documents.DocumentFilter Filter { get; set; }

        public void DoDeviceAcquire()
        {
            if (IsEnabled)
            {
                if (CheckRightRestriction == Rallato.Common.Security.EPermission.NoPasswordRequired || Password.CheckRights(CheckRightRestriction))
                {
                    try
                    {
                        // Any exception from the form is written to the console and not rethrown,
                        // so the caller sees no failure.
                        UnfiledForm.Launch(this);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Error acquiring device : " + e.Message);
                    }
                }
            }
        }

        public Rallato.Common.Security.EPermission CheckRightRestriction { get; set; }

        public bool AllowMultipleSelection { get; set; }

        public bool ShowDeviceDefaultInUI { get; set; }
    }
}
