/*
 * Declares a single yes/no query on whether provider settings are used.
 */
namespace Pelnero.Common.DataAccess
{
	public interface IPelneroPracticeSettingsDao
	{
		bool UseProviderSettings();
	}
}
