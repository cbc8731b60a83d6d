/*
 * Lets the user pick a file, imports it into the document center for the current patient, then
 * attaches the new document to the claim. LaunchSelectForm limits the file device to image and
 * text types and starts acquisition. The acquisition manager then calls OnDocumentsAcquired, which
 * creates the documents and passes the most recent one to CreateAttachmentRecord. An import or
 * attach failure is logged and shown in a message box.
 */
using Rallato.Common.PartnerComponents;
using Rallato.Document.CommonUtils.Import;
using Rallato.POAssist.Documents;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rallato.Document.SelectAttachment.AttachmentProviders
{
	public class FileAttachmentProvider : BaseDCAttachProvider
	{
		private readonly StandardAcqusitionManager _acquisitionManager;

		public FileAttachmentProvider()
		{
			// The callback is bound once in the constructor, so every acquisition later started
			// from LaunchSelectForm reports back to OnDocumentsAcquired.
			_acquisitionManager = new StandardAcqusitionManager(OnDocumentsAcquired);
		}

		private void OnDocumentsAcquired(string deviceName, List<CommonUtils.CaptureDevices.CapturedDocument> acquiredDocument)
		{
			var patient = GetPatient();
			var res = _acquisitionManager.CreateNewDocuments(deviceName, acquiredDocument, patient, new DocumentManager());
			// A user cancel is not treated as an error; processing goes on to the attach step,
			// which runs only if the manager holds a most recent attachment.
			if (res != EDocumentAcquisitionResult.Success && res != EDocumentAcquisitionResult.UserCanceled)
			{
				Console.WriteLine("[E]Error importing file to document center");
				MessageBox.Show("Error importing file to document center.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// Only the most recently acquired document is attached, even if a single acquisition
			// produced several.
			if (_acquisitionManager.MostRecentAttachment != null)
			{
				DCDocument document = _acquisitionManager.MostRecentAttachment.Document;
				if (!CreateAttachmentRecord(document))
				{
					Console.WriteLine("[E]The document was successfully added to the Document Center but could not be attached to the claim");
					MessageBox.Show("The document was successfully added to the Document Center but could not be attached to the claim." +
						"  Select the Document Center from the 'Attach From' drop down and select the file to attach the file to the claim as an attachment.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}

		}

		public override string Title => "File Acquire";

		public override string GUID => "F9ACCDF5-99E7-4C28-8ED8-B25B17EABB0C";

		public override void LaunchSelectForm(ESupportedAttachmentFormat formatFlags)
		{
			_acquisitionManager.FileCaptureDevice.RestrictAcquistionToImageAndTextTypes = true;
			_acquisitionManager.FileCaptureDevice.DoDeviceAcquire();
		}
	}
}
