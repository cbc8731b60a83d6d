using Rallato.AttachmentAPI.UI;
using System;
using System.Runtime.InteropServices;

namespace ValtaNix
{
	/// <summary>
	/// Carries the picker arguments onto the STA thread and holds the outcome in ReturnValue for
	/// the waiting caller.
	/// </summary>
	public class STA_Thread_AttachmentAPI
	{
		private int _targetId;

		private EATTACHSOURCE _eTarget;

		private EATTACHMENTTYPE _eEntityType;

		private string _szPatientGuid;

		[MarshalAs(UnmanagedType.U1)]
		public bool ReturnValue;

		public STA_Thread_AttachmentAPI(EATTACHSOURCE eTarget, int targetId, EATTACHMENTTYPE eEntityType, string szPatientGuid)
		{
			ReturnValue = false;
			_targetId = targetId;
			_eTarget = eTarget;
			_eEntityType = eEntityType;
			_szPatientGuid = szPatientGuid;
		}

		public void Execute()
		{
			try
			{
				ManageAttachmentsForm.Launch(_eTarget, _targetId, _eEntityType, _szPatientGuid);
				// Set only after Launch returns without throwing.
				ReturnValue = true;
			}
			catch (Exception ex)
			{
				Console.WriteLine("[E] Exception encountered selecting attachments " + ex.Message);
				Console.WriteLine("[T] Exception encountered selecting attachments " + ex.StackTrace);
				ReturnValue = false;
			}
		}
	}
}
