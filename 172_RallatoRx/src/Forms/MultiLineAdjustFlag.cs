namespace Rallato.Rx.Forms
{
	/// <summary>
	/// Stored format codes that the prescription portions build their text items with.
	/// </summary>
	public static class MultiLineAdjustFlag
	{
		/// <summary>The format of every item of the prescription portion: left-aligned, vertically centred (RxForm.LftMidFormat).</summary>
		public const int All = 4;
	}
}
