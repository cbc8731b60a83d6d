namespace Rallato.PORep
{
	public partial class ProcedureCodeRecord
	{
		/// <summary>
		/// The values of the code's condition column: a regular procedure, or a condition (charted, not performed).
		/// </summary>
		public static class ProcCondition
		{
			public const short Regular = 0;
			public const short Condition = 1;
		}
	}
}
