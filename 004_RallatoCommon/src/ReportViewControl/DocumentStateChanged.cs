/*
 * Callback raised with a report document's new load state.
 */
namespace Rallato.Common.ReportViewControl
{
	public delegate void DocumentStateChanged(EDocLoadState newState);
}
