namespace Rallato.Common.Progress
{
	/// <summary>
	/// Helps to centralize knowledge about the AppointmentCode.IncludedProcId and IncludedCodeId fields.
	/// That is, if AppointmentCode.IsProcedureCode is TRUE, we should be looking at IncludedCodeId and
	/// if it is FALSE, we should be looking at ProcedureCode.IncludedProcId to retrieve an ID. I know this
	/// is complicated but we're doing it to save space on the appt bubble.
	/// </summary>
	public enum EApptCodeIdType
	{
		/// <summary>
		/// AppointmentCode.IsProcedureCode should be TRUE for a specified ID type
		/// </summary>
		IsProcedureCode,
		/// <summary>
		/// AppointmentCode.IsProcedureCode should be FALSE for a specified ID type
		/// </summary>
		IsProcedure
	}
}
