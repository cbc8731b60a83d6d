/*
 * Wraps attachment operations on a target, given by its kind and id, behind bool and int results
 * for native callers. Query and delete go through an AttachmentBroker request, export writes the
 * target's files to a path the caller gives, and selection opens a management window that must run
 * on an STA thread. Every exception is caught and written to the console with its message and
 * stack trace. It is then turned into a failure result.
 */
using Rallato.AttachmentAPI.Business;
using Rallato.Common.Broker;
using Rallato.Common.Claims;
using Rallato.Common.Documents;
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace ValtaNix
{
	public class AttachmentAPI
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public bool AttachmentsExist(ElectronicAttachmentTarget eTarget, int targetId)
		{
			IBrokerRequestResult requestResult = null;
			string[] array = null;
			bool result = false;
			try
			{
				AttachmentBroker broker = new AttachmentBroker(eTarget, targetId);
				requestResult = broker.MakeRequest(broker, "Attachment", "Query", null);
				// True only when the broker answered, the request succeeded and the first result
				// holds a non-empty string array; a null, non-array or empty Data gives false.
				if (requestResult != null && requestResult.Success)
				{
					array = requestResult.Results[0].Data as string[];
					if (array != null && array.Length != 0)
					{
						result = true;
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				Console.WriteLine("[E] Exception encountered counting attachments " + ex.Message);
				Console.WriteLine("[T] Exception encountered counting attachments " + ex.StackTrace);
				return result;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SelectAttachments(ElectronicAttachmentTarget eTarget, int targetId, EAttachmentEntityType eEntityType, string szPatientGuid)
		{
			Thread staThread = null;
			STA_Thread_AttachmentAPI staWorker = new STA_Thread_AttachmentAPI(eTarget, targetId, eEntityType, szPatientGuid);
			// A window needs a single-threaded apartment, so an MTA caller gets a new STA thread.
			// The caller is then blocked, polling every 100 ms, until that thread ends, and
			// ReturnValue is read only after that.
			if (Thread.CurrentThread.ApartmentState != ApartmentState.STA)
			{
				staThread = new Thread(staWorker.Execute);
				staThread.ApartmentState = ApartmentState.STA;
				staThread.Start();
				do
				{
					Thread.Sleep(100);
				}
				while (staThread.IsAlive);
			}
			else
			{
				staWorker.Execute();
			}
			return staWorker.ReturnValue;
		}

		public unsafe int ExportAttachments(ElectronicAttachmentTarget eTarget, int targetId, sbyte* outPath, int maxDimensions)
		{
			try
			{
				// outPath is read as a null-terminated 8-bit string; the return is 0 on success
				// and 1 when the export throws.
				new AttachmentBroker(eTarget, targetId).ExportAttachmentFiles(new string(outPath));
			}
			catch (Exception ex)
			{
				Console.WriteLine("[E] Exception encountered exporting attachments " + ex.Message);
				Console.WriteLine("[T] Exception encountered exporting attachments " + ex.StackTrace);
				return 1;
			}
			return 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool RemoveAttachments(ElectronicAttachmentTarget eTarget, int targetId)
		{
			IBrokerRequestResult requestResult = null;
			bool removed = false;
			try
			{
				AttachmentBroker broker = new AttachmentBroker(eTarget, targetId);
				// "DeleteAll" is the request sent to the broker; false means the broker returned
				// null, reported failure, or threw.
				requestResult = broker.MakeRequest(broker, "Attachment", "DeleteAll", null);
				if (requestResult != null && requestResult.Success)
				{
					removed = true;
				}
				return removed;
			}
			catch (Exception ex)
			{
				Console.WriteLine("[E] Exception encountered deleting attachments " + ex.Message);
				Console.WriteLine("[T] Exception encountered deleting attachments " + ex.StackTrace);
				return removed;
			}
		}
	}
}
