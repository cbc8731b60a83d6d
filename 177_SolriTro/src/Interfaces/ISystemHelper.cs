namespace SolriTro.Interfaces
{
	/// <summary>
	/// System helper interface
	/// </summary>
	public interface ISystemHelper
	{
		/// <summary>
		/// Check if current process is running as SYSTEM
		/// </summary>
		bool IsRunningAsSystem();
	}
}
