namespace FamilyEdit.Business
{
	/// <summary>
	/// This enum is used in the *Show* method in the WarningsCtlState handler.  This enum is used to specify which warning message
	/// we need to show.
	/// </summary>
	public enum WarningCtlRow
	{
		/// <summary>
		/// First row of warning messages
		/// </summary>
		One = 1,
		/// <summary>
		/// Second row of warning messages
		/// </summary>
		Two,
		/// <summary>
		/// Third row of warning messages
		/// </summary>
		Three,
		/// <summary>
		/// Fourth row of warning messages
		/// </summary>
		Four,
		/// <summary>
		/// Fifth row of warning messages
		/// </summary>
		Five,
		/// <summary>
		/// Sixth row of warning messages
		/// </summary>
		Six,
		/// <summary>
		 /// Seventh row of warning messages
		 /// </summary>
		Seven,
		/// <summary>
		/// Eighth row of warning messages
		/// </summary>
		Eight,
		/// <summary>
		/// Ninth row of warning messages
		/// </summary>
		Nine,
		/// <summary>
		/// Tenth row of warning messages
		/// </summary>
		Ten,
		/// <summary>
		/// Eleventh row of warning messages
		/// </summary>
		Eleven,
		/// <summary>
		/// Twelveth row of warning messages
		/// </summary>
		Twelve,
		/// <summary>
		/// Thirteenth row of warning messages
		/// </summary>
		Thirteen,
		/// <summary>
		/// Fourteenth row of warning messages
		/// </summary>
		Fourteen,
		/// <summary>
		/// Fifteenth row of warning messages
		/// </summary>
		Fifteen,
		/// <summary>
		/// Sixteenth row of warning messages
		/// </summary>
		Sixteen,
		/// <summary>
		/// Seventeenth row of warning messages
		/// </summary>
		Seventeen,
		/// <summary>
		/// Eighteenth row of warning messages
		/// </summary>
		Eighteen,
		/// <summary>
		/// Nineteenth row of warning messages
		/// </summary>
		Nineteen
	}
}
