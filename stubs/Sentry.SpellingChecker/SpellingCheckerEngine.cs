// Stand-in for the Sentry Spelling Checker Engine. The engine runs only under a licence key that
// its maker issues; none can be had here, so the stand-in refuses every key: each check returns
// the engine's "not licensed" answer and leaves the text as it was.
using System;
using System.Drawing;
using System.Text;

namespace Sentry
{
	public static class SpellingCheckerEngine
	{
		/// <summary>
		/// The engine's answer to a check made without a valid licence key.
		/// </summary>
		public const short NotLicensed = -1;

		private static int _key;

		public static int Key
		{
			get { return _key; }
		}

		public static void SetKey(int key)
		{
			_key = key;
		}

		public static int GetSid()
		{
			return 0;
		}

		public static void SetOption(int sid, uint option, uint value)
		{
		}

		public static short CheckCtrlDlg(IntPtr hOwnerDialog, IntPtr hControl, bool selectedTextOnly)
		{
			return NotLicensed;
		}

		public static short CheckBlockDlg(IntPtr hOwnerDialog, ref StringBuilder block, bool selectedTextOnly)
		{
			return NotLicensed;
		}

		public static short CheckCtrlBackgroundNotify(IntPtr hControl, int underlineStyle, Color underlineColor)
		{
			return NotLicensed;
		}

		public static short CheckCtrlBackgroundRecheckAll(IntPtr hControl, int underlineStyle, Color underlineColor)
		{
			return NotLicensed;
		}

		public static short CheckCtrlBackgroundMenu(IntPtr hControl, int x, int y, int underlineStyle, Color underlineColor)
		{
			return NotLicensed;
		}
	}
}
