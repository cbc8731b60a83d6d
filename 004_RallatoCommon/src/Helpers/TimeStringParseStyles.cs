using System;

namespace Rallato.Common.Helpers
{
	[Flags]
	public enum TimeStringParseStyles
	{
		NormalizeTimeString = 1,
		RoundPseudoDecimalTimeString = 2,
		Allow24FormatWithTT = 4,
		Full = NormalizeTimeString | RoundPseudoDecimalTimeString | Allow24FormatWithTT
	}
}
