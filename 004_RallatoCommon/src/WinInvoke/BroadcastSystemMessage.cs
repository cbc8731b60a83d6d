using System;
using System.Runtime.InteropServices;

namespace Rallato.Common.WinInvoke
{
	public static partial class RegisteredMessageConstants
	{
		/// <summary>Broadcast by a second List Manager (041) started with /BRINGTOFRONT: the running copy comes to the front.</summary>
		public const string BRINGLISTMANAGERTOFRONT_MSG = "RALLATO_BRINGLISTMANAGERTOFRONT_MSG";
	}

	public static partial class Win32
	{
		/// <summary>How BroadcastSystemMessage sends (per MSDN).</summary>
		[Flags]
		public enum MessageBroadcastFlags : uint
		{
			BSF_QUERY = 0x00000001,
			BSF_IGNORECURRENTTASK = 0x00000002,
			BSF_FLUSHDISK = 0x00000004,
			BSF_NOHANG = 0x00000008,
			BSF_POSTMESSAGE = 0x00000010,
			BSF_FORCEIFHUNG = 0x00000020,
			BSF_NOTIMEOUTIFNOTHUNG = 0x00000040
		}

		/// <summary>Who receives the broadcast: the List Manager's message goes to the applications (BSM_APPLICATIONS).</summary>
		public enum MessageBroadcastRecipients : uint
		{
			BROADCAST_MSG_TO_LIST_MANAGER = 0x00000008
		}

		[DllImport("user32", EntryPoint = "BroadcastSystemMessage", SetLastError = true)]
		public static extern int BroadcastSystemMessage(MessageBroadcastFlags flags, ref MessageBroadcastRecipients lpInfo, uint Msg, IntPtr wParam, IntPtr lParam);
	}
}
