using Pelnero.Common.Entities;

namespace Rallato.Security
{
	/// <summary>
	/// This interface provides all the flipping methods used in active directory.
	/// </summary>
	public interface IActiveDirectoryFeatureFlipper
	{
		/// <summary>
		/// True when automatic login can be offered.
		/// </summary>
		bool IsAutoLoginAvailable();
	}
}
