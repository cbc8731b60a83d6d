/*
 * Runs a screen capture on its own STA worker thread, turns what it captures into new Document
 * Center documents for the provider's patient, and then tries to attach the newest one through the
 * provider. The calling thread keeps pumping Windows messages with Application.DoEvents until the
 * worker sets the local scrDone flag. The worker in turn waits on the instance's _stillRunning
 * flag. Go clears that flag once the device call returns, and OnDocumentsAcquired clears it after
 * handling the captured documents. Exceptions from starting the thread and from the device call
 * are written to the console.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallato.Common.Documents;
using Rallato.Document.CommonUtils.CaptureDevices;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.SelectAttachment.AttachmentProviders;
using Rallato.POAssist.Documents;
using Rallato.Common;
using System.Diagnostics;

namespace Rallato.Document.SelectAttachment
{
    public class  AcquireDCDocumentViaScreenCapture
    {
        /// <summary>
        /// Set true at construction and cleared by Go and by OnDocumentsAcquired; the worker thread
        /// loops until it is false.
        /// </summary>
        private bool _stillRunning;
        private readonly StandardAcqusitionManager _acquisitionManager;
        private readonly ScreenCaputerAttachmentProvider _attachmentProvider;
        private AcquireDCDocumentViaScreenCapture(ScreenCaputerAttachmentProvider attachmentProvider)
        {
            _stillRunning = true;
            // OnDocumentsAcquired is handed to the manager as its callback, so document handling
            // runs through that method.
            _acquisitionManager = new StandardAcqusitionManager(OnDocumentsAcquired);
            _attachmentProvider = attachmentProvider;
            _attachmentProvider = attachmentProvider;

        }

        public static void DoDeviceAcquire(ScreenCaputerAttachmentProvider attachmentProvider)
        {
            try
            {
                bool scrDone = false;

                // The instance is built on the worker thread, so the capture device is driven from
                // that thread rather than from the caller.
                var thread = new System.Threading.Thread(() =>
                {
                    var me = new AcquireDCDocumentViaScreenCapture(attachmentProvider);
                    me.Go();
                    while (me._stillRunning)
                    {
                    }
                    scrDone = true;

                });

                // WinForms windows and COM-based devices need a single-threaded apartment, so the
                // thread's apartment is set before it starts.
                thread.SetApartmentState(System.Threading.ApartmentState.STA);
                thread.Start();

                // scrDone turns true only after the worker's wait loop ends, and DoEvents keeps
                // the caller's own windows responsive meanwhile.
                while (scrDone == false)
                {
                    Application.DoEvents();
                    //Process messages in a loop until the document acquisition event is fired
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[E]There was an error doing a screen capture : " + ex.Message);
            }
        }

        private void Go()
        {
            try
            {
                // The manager is reached through the AcquireManager type to get its
                // ScreenCaptureDevice.
                var scrCaptureDevice = ((AcquireManager)_acquisitionManager).ScreenCaptureDevice;
                scrCaptureDevice.DoDeviceAcquire();
                // Clearing the flag here ends the worker's wait as soon as the device call
                // returns, even if no documents were handed to the callback.
                _stillRunning = false;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Unhandle exception caught in document.selectattachment. : " + ex.Message);
                // Also cleared on failure; otherwise both wait loops would never end.
                _stillRunning = false;
            }

        }

        private void OnDocumentsAcquired(string deviceName, List<CapturedDocument> acquiredDocuments)
        {
            // The provider's patient becomes the owner of the newly created documents.
            var provider = _attachmentProvider.GetPatient();
            var result = _acquisitionManager.CreateNewDocuments(deviceName, acquiredDocuments, provider, new DocumentManager());

            // Success and SuccessCreated are both treated as success, and MostRecentAttachment is
            // read only in that case.
            if (result == EDocumentAcquisitionResult.Success || result == EDocumentAcquisitionResult.SuccessCreated)
            {
                var dcDocument = _acquisitionManager.MostRecentAttachment.Document;
                var attached = _attachmentProvider.CreateAttachmentRecord(dcDocument);
                // The document remains in the Document Center even when attaching fails, so the
                // message tells the user to attach it by hand.
                if (!attached)
                {
                    MessageBox.Show("The document was successfully added to the Document Center but could not be attached to the claim.  Select the Document Center from the 'Attach From' drop down and select the file to attach the file to the claim as an attachment.",
                        "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);

                }

            }
            else
            {
                MessageBox.Show("Error importing file to document center.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Cleared after either branch so the worker thread can finish.
            _stillRunning = false;
        }

        /// <summary>
        /// Converts implicitly to and from System.Drawing.Point in both directions, so POINT(3, 4)
        /// can be passed where Point(3, 4) is expected.
        /// </summary>
        public struct POINT
        {
            public int X;
            public int Y;

            public POINT(int x, int y)
            {
                this.X = x;
                this.Y = y;
            }

            public static implicit operator Point(POINT p)
            {
                return new Point(p.X, p.Y);
            }

            public static implicit operator POINT(Point p)
            {
                return new POINT(p.X, p.Y);
            }
        }
    }
}
