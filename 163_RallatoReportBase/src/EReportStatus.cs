/*
 * Status codes for the report stages; Error is zero, so it is the enum's default value.
 */
namespace Rallato.ReportBase
{
	public enum EReportStatus : int
	{
		Error = 0,
		Default,
		UserCanceled,
		DataGathered,
		DataFormated,
		DestinationObjectCreated,
		ReportPrinted,
		ReportPreviewed,
	};
}
