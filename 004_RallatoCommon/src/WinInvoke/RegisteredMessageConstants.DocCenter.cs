namespace Rallato.Common.WinInvoke
{
	public static partial class RegisteredMessageConstants
	{
		/// <summary>Broadcast by the Document Center with the patient's id (wParam) after the patient's documents changed.</summary>
		public const string DOC_CENTER = "RALLATO_DOCCENTERCHANGED";

		/// <summary>The Document Center message's number; 0 when it can't be registered.</summary>
		public static uint GetDocCenterMessage()
		{
			return Register(DOC_CENTER);
		}
	}
}
