namespace Rallato.Shared.Legacy
{
	/// <summary>
	/// Determines which type of station id to use in sdkGetStationID().
	/// </summary>
	public enum EStationIDType
	{
		/// <summary>
		/// Values are fixed explicitly and are passed by number, so they must not be renumbered.
		/// </summary>
		StationIDForProgram = 0,
		StationIDForAppointmentBook = 1,
		StationIDForAppointmentList = 2,
		oneUseStationID = 3,
    }
}
