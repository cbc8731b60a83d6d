/*
 * Holds the arguments for the attachment management window so SelectAttachments can run it on an
 * STA thread and read the outcome afterwards. Execute sets ReturnValue to true once Launch returns
 * without an exception. It sets false when anything throws, including container setup.
 */
using Rallato.AttachmentAPI.UI;
using Rallato.Common.Claims;
using Rallato.Common.Documents;
using System;
using System.Runtime.InteropServices;

namespace ValtaNix
{
	public class STA_Thread_AttachmentAPI
	{
		private int _targetId;

		private ElectronicAttachmentTarget _eTarget;

		private EAttachmentEntityType _eEntityType;

		private string _szPatientGuid;

		/// <summary>
		/// Written on the worker thread and read by the caller only after that thread ends.
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool ReturnValue;

		public STA_Thread_AttachmentAPI(ElectronicAttachmentTarget eTarget, int targetId, EAttachmentEntityType eEntityType, string szPatientGuid)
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
				// The window's controllers come from the composition root's factories, as the interop wrappers set them up.
				Pelnero.Common.Main.IocContainer.Initialize();
				ManageAttachmentsForm.Launch(_eTarget, _targetId, _eEntityType, _szPatientGuid);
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
