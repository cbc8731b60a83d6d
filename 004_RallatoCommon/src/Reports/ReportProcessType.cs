namespace Rallato.Common.Reports
{
	/// <summary>
	/// For Claim Report Menu - Resume of Care, Resume of Care Attachment, etc
	/// </summary>
	public enum ReportProcessType : short
	{
		/// <summary>
		/// DoNothing is zero and the default; Claim and Attachment apply only with the claim
		/// add-in.
		/// </summary>
		DoNothing,						// Just process as KeepYReport does - works with regular reports
		Claim,							// Shows Paper Claim Options - works with claim addin only
		Attachment,						// Shows attachment options - works with claim addin only

        // The names that ClaimsApi (266) uses.
        Invalid = -1,
    }
}
