/*
 * Maps a zero-based tooth window number to a tooth number for permanent or primary dentition, and
 * returns -1 where no tooth applies.
 */
using Rallato.Shared;

namespace Rallato.Chart.Engine2D
{
	/// <summary>
	/// Converts tooth window numbers to tooth numbers.
	/// </summary>
	internal class ToothWindowIdConvert
	{
		/// <summary>
		/// The private constructor blocks instances, so callers use only the static methods.
		/// </summary>
		private ToothWindowIdConvert()
		{
		}

		public static int ToPermanent(short ToothWinNumber)
		{
			// Window 0 becomes tooth 1, and window 31 becomes tooth 32.
			return ToothWinNumber + 1;
		}

		public static int ToPrimary(short ToothWinNumber)
		{
			if (ToothWinNumber < 0 || ToothWinNumber >= ToothWindowToPrimaryToothNumberMapping.Length)
			{
				return -1;
			}
			else
			{
				return ToothWindowToPrimaryToothNumberMapping[ToothWinNumber];
			}
		}

		public static int To(ToothDentition dentition, short ToothWinNumber)
		{
			// Toggle has no single numbering, so it gives -1 like an unmapped window.
			if (dentition == ToothDentition.Toggle)
			{
				return -1;
			}
			else
			{
				if (dentition == ToothDentition.Permanent)
				{
					return ToPermanent(ToothWinNumber);
				}
				else
				{
					return ToPrimary(ToothWinNumber);
				}
			}
		}

		/// <summary>
		/// There are 32 entries. Windows 3–12 map to 33–42 and windows 19–28 map to 43–52, and
		/// every other window maps to -1.
		/// </summary>
		private static int[] ToothWindowToPrimaryToothNumberMapping = 
			new int[] {-1,  -1,  -1,  33,  34,  35,  36,  37,  38,  39,  40,  41,  42,  -1,  -1,  -1,  -1,  -1,  -1,  
					  43,  44,  45,  46,  47,  48,  49,  50,  51,  52,
					  -1,  -1,  -1};
	}
}
