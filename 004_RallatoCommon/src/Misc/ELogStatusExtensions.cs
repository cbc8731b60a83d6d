namespace Rallato.Common.Misc
{
	public static class ELogStatusExtensions
	{
		/// <summary>
		/// The status as the recurring task log shows it: its name with spaces for underscores.
		/// </summary>
		public static string StringValue(this ELogStatus status)
		{
			return status == ELogStatus.None ? string.Empty : status.ToString().Replace('_', ' ');
		}
	}
}
