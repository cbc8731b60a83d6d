namespace Rallato.Common.PartnerComponents
{
	/// <summary>
	/// Stored as an int in the component's componentstate column.
	/// </summary>
	public enum EPartnerComponentState
	{
		Enabled = 0,
		Configuring = 1,
		Error = 2,
	}

	/// <summary>
	/// Stored as an int in the component's componenttype column.
	/// </summary>
	public enum EPartnerComponentType
	{
		ENone = 0,
		EPlugin = 1,
		EReportTemplate = 2,
		BackgroundTask = 3,
		HiddenTaskManager = 4,
		Interface_AttachmentProvider = 5,
		SocketMessage = 6
	}
}
