using System.Runtime.InteropServices;

namespace Rallato.Common.WinInvoke
{
	/// <summary>
	/// Names of the window messages that the suite's programs register to talk to each other
	/// (Win32.RegisterWindowMessage gives every process the same number for the same name).
	/// </summary>
	public static partial class RegisteredMessageConstants
	{
		/// <summary>Posted by ePrescribe (180) after it changed a patient's medications.</summary>
		public const string REFRESH_ERX_MEDICATIONLIST = "RALLATO_REFRESHERXMEDICATIONLIST";
	}

	public static partial class Win32
	{
		[DllImport("user32.dll", CharSet = CharSet.Unicode)]
		public static extern uint RegisterWindowMessage(string lpString);
	}

	/// <summary>Window message numbers.</summary>
	public enum WindowsMessages : uint
	{
		WM_COMMAND = 0x0111
	}

	/// <summary>
	/// WM_COMMAND ids understood by the module main windows; the legacy windows' own id values are
	/// not in the tree.
	/// </summary>
	public enum MenuConstants
	{
		ID_REFRESH_PTBAR
	}
}
