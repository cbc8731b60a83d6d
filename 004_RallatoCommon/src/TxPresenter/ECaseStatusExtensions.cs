namespace Rallato.Common.TxPresenter
{
	public static class ECaseStatusExtensions
	{
		/// <summary>
		/// The status of a treatment case as the lists show it.
		/// </summary>
		public static string StringValue(this ECaseStatus status)
		{
			switch (status)
			{
				case ECaseStatus.PreAuthPrim: return "Primary Pre-Auth";
				case ECaseStatus.PreAuthSec: return "Secondary Pre-Auth";
				case ECaseStatus.FollowUpMade: return "Follow Up Made";
				case ECaseStatus.Undefined: return string.Empty;
				default: return status.ToString();
			}
		}
	}
}
