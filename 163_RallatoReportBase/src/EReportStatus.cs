namespace Rallato.ReportBase
{
	public enum EReportStatus : int
	{
		/// <summary>
		/// Error is zero, so a default-initialised status reads as Error.
		/// </summary>
		Error = 0,
		Default,
		UserCanceled,
		DataGathered,
		DataFormated,
		DestinationObjectCreated,
		ReportPrinted,
		ReportPreviewed,

		// The same statuses under the names that the report plug-ins return (032, 040, 195, 246).
		RPT_STATUS_NO_STATUS = Default,
		RPT_STATUS_BUILD_DATA = DataGathered,
		RPT_STATUS_SETUP_DESTINATION = DataFormated,
		RPT_STATUS_SEND_TO_DESTINATION = DestinationObjectCreated,
		RPT_STATUS_FINISHED_TO_DESTINATION_OK = ReportPrinted,
		RPT_STATUS_FINISHED_TO_DESTINATION_ERROR = Error,
		GatheringSuccessful = DataGathered,
		FormattingFailed = Error,
		FormattingSuccessful = DataFormated,
		DesinationObjectReadyFormReport = DestinationObjectCreated,
		SendingDataFailed = Error,
		SendingDataSuccessful = ReportPrinted,
		SendingDataSuccessfullPreview = ReportPreviewed,
		Gathered = DataGathered,
		Formatted = DataFormated,
		FormattedNone = Error,
		DestinationSetup = DestinationObjectCreated,
		SentToDest = ReportPrinted,
		Success = DataGathered,
		Fail = Error,
		Ready_To_Send = DataFormated,
		Ready_To_Show = DestinationObjectCreated,
		Finish_Send = ReportPrinted,
		Finish_Preview = ReportPreviewed
	};
}
