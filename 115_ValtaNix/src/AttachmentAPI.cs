using Rallato.AttachmentAPI.Business;
using Rallato.Common.Broker;
using Rallato.Common.Claims;
using Rallato.Common.Documents;
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace ValtaNix
{
	/// <summary>
	/// Exposes attachment query, pick, export and delete for one target; every method catches its
	/// own exceptions and reports failure through the return value.
	/// </summary>
	public class AttachmentAPI
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public bool AttachmentsExist(ElectronicAttachmentTarget eTarget, int targetId)
		{
			IBrokerRequestResult val = null;
			string[] array = null;
			bool result = false;
			try
			{
				AttachmentBroker val2 = new AttachmentBroker(eTarget, targetId);
				// A successful "Query" whose first result holds a non-empty string array counts as
				// having attachments; a null or non-array result reads as none.
				val = ((StandardBroker)(object)val2).MakeRequest((object)val2, "Attachment", "Query", (object[])null);
				if (val != null && val.Success)
				{
					array = val.Results[0].Data as string[];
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
			bool flag = true;
			Thread val = null;
			STA_Thread_AttachmentAPI sTA_Thread_AttachmentAPI = new STA_Thread_AttachmentAPI(eTarget, targetId, eEntityType, szPatientGuid);
			// The picker form needs an STA thread; callers on an MTA thread get a new STA thread
			// and are blocked, polling every 100 ms, until it finishes.
			if (Thread.CurrentThread.ApartmentState != ApartmentState.STA)
			{
				val = new Thread(sTA_Thread_AttachmentAPI.Execute);
				val.ApartmentState = ApartmentState.STA;
				val.Start();
				do
				{
					Thread.Sleep(100);
				}
				while (val.IsAlive == flag);
			}
			else
			{
				sTA_Thread_AttachmentAPI.Execute();
			}
			// Read only after the worker thread has ended, so the value set in Execute is
			// complete.
			return sTA_Thread_AttachmentAPI.ReturnValue;
		}

		/// <summary>
		/// Returns 0 on success and 1 on any exception; maxDimensions is not used here.
		/// </summary>
		public unsafe int ExportAttachments(ElectronicAttachmentTarget eTarget, int targetId, sbyte* outPath, int maxDimensions)
		{
			try
			{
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
			IBrokerRequestResult val = null;
			bool flag = false;
			try
			{
				AttachmentBroker val2 = new AttachmentBroker(eTarget, targetId);
				// True only when the broker reports success for "DeleteAll"; a null result or an
				// exception yields false.
				val = ((StandardBroker)(object)val2).MakeRequest((object)val2, "Attachment", "DeleteAll", (object[])null);
				if (val != null && val.Success)
				{
					flag = true;
				}
				return flag;
			}
			catch (Exception ex)
			{
				Console.WriteLine("[E] Exception encountered deleting attachments " + ex.Message);
				Console.WriteLine("[T] Exception encountered deleting attachments " + ex.StackTrace);
				return flag;
			}
		}
	}
}
