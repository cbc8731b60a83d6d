/*
 * Contract to check whether data-services settings are stored and to load them.
 */
namespace Rallato.PaymentImport.Entities.Daos
{
    public interface IDataServicesCredentialsDao
    {
        bool Exists();

        DataServicesSettings Load();
    }
}
