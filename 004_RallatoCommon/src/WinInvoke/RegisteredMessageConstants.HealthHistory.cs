namespace Rallato.Common.WinInvoke
{
	public static partial class RegisteredMessageConstants
	{
		/// <summary>Broadcast with the patient's id (wParam) after the patient's health history changed.</summary>
		public const string HEALTH_HISTORY = "RALLATO_HEALTHHISTORYCHANGED";

		/// <summary>The health history message's number; 0 when it can't be registered.</summary>
		public static uint GetHealthHistoryMessage()
		{
			return Register(HEALTH_HISTORY);
		}
	}
}
