namespace Rallato.Common.WinInvoke
{
	public static partial class RegisteredMessageConstants
	{
		/// <summary>Broadcast with the patient's id (wParam) after the patient's picture changed.</summary>
		public const string PATIENT_PICTURE = "RALLATO_PATIENTPICTURECHANGED";

		/// <summary>Broadcast with the patient's id (wParam) after the patient's alerts changed.</summary>
		public const string PATIENT_ALERT = "RALLATO_PATIENTALERTCHANGED";

		/// <summary>The patient picture message's number; 0 when it can't be registered.</summary>
		public static uint GetPatientPictMessage()
		{
			return Register(PATIENT_PICTURE);
		}

		/// <summary>The patient alert message's number; 0 when it can't be registered.</summary>
		public static uint GetPatientAlertMessage()
		{
			return Register(PATIENT_ALERT);
		}

		private static uint Register(string name)
		{
			try
			{
				return Win32.RegisterWindowMessage(name);
			}
			catch (System.Exception)
			{
				return 0;
			}
		}
	}
}
