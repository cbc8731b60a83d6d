/*
 * Starts a screen capture through AcquireDCDocumentViaScreenCapture, but only when the requested
 * formats include Image. The attachment management form, found through a broker query, is hidden
 * while the capture runs and then shown and focused again. Requests without the Image flag are
 * only logged.
 */
using Rallato.Common.Broker;
using Rallato.Common.PartnerComponents;
using System;
using System.Windows.Forms;

namespace Rallato.Document.SelectAttachment.AttachmentProviders
{
	public class ScreenCaputerAttachmentProvider : BaseDCAttachProvider
	{
		public override string Title => "Screen Capture";

		public override string GUID => "AB12E3C0-5689-4375-A38F-12B6AE04DAB3";

		public override void LaunchSelectForm(ESupportedAttachmentFormat formatFlags)
		{
			if ((formatFlags & ESupportedAttachmentFormat.Image) == ESupportedAttachmentFormat.Image)
			{
				var managementForm = GetManangementForm();
				if (managementForm != null)
				{
					managementForm.Hide();
				}
				AcquireDCDocumentViaScreenCapture.DoDeviceAcquire(this);
				if (managementForm != null)
				{
					managementForm.Show();
					managementForm.Focus();
				}
			}
			else
			{
				Console.WriteLine("[W]Non image request to ScreenCaputerAttachmentProvider ignored.");
			}
		}

		public Form GetManangementForm()
		{
			Form returnValue = null;
			// Queries "ManageAttachmentsForm" with no data. On success, the first result's Data is
			// cast with as, which gives null if it is not a Form. On failure null is returned, and
			// LaunchSelectForm then skips hiding and showing.
			IBrokerRequestResult brokerRequestResult = _broker.MakeRequest(this, "ManageAttachmentsForm", "Query", null);
			if (brokerRequestResult.Success)
			{
				returnValue = brokerRequestResult.Results[0].Data as Form;
			}
			else
			{
				Console.WriteLine("[E]Unable to query ManageAttachmentsForm");
			}
			return returnValue;
		}
	}
}
