/*
 * Declares loading of data services settings as a DataServicesSettingsDto.
 */
using Rallato.Persist.Common;

namespace ClaimsApi
{
	public interface IDataServicesCredentialsDao
	{
		DataServicesSettingsDto Load();
	}
}
