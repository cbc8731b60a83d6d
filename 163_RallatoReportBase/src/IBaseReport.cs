/*
 * Declares a report as a series of stages, each taking an object: checking exe data, running a
 * dialog, gathering data, formatting it, setting up a destination object and sending the report
 * there. A Get method sits beside each stage, and each stage after the dialog returns an
 * EReportStatus.
 */
using System.Windows.Forms;

namespace Rallato.ReportBase
{
	public interface IBaseReport
	{
		bool				VerifyExeData( object exeData );
		object		GetDataForTheDialog();
		DialogResult	RunDialog( object data ); 
		object		GetDataForGathering();
		EReportStatus	GatherReportData( object data );
		object		GetDataForFormatting();
		EReportStatus	FormatData( object data );
		object		GetFormattedData();
		EReportStatus	SetupDataDestinationObject( object data );
		object		GetDataDestinationObject();
		EReportStatus	SendReportToDestination( object data, object destinationObject );
	}
}
