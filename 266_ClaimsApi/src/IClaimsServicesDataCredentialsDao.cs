/*
 * Declares a check that data services settings exist, and their loading.
 */
namespace ClaimsApi
{
	public interface IClaimsServicesDataCredentialsDao
	{
		bool Exists();
		DataServicesSettingsDto Load();
	}
}
