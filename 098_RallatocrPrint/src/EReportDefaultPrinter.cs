/*
 * Lists the default-printer choices for a report, each pinned to an explicit integer from 0 to 3.
 */
namespace Rallato.crPrint
{
	public enum EReportDefaultPrinter
		{
			Chart=0,
			Office=1,
			DocumentCenter=2,
			CurrentConfigured=3,
		}
}
