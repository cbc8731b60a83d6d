/*
 * Contract for saving and loading the whole PracticePaySettings object.
 */
namespace Rallato.PaymentImport.Entities.Daos
{
    public interface IPracticePaySettingsDao
    {
        void Save(PracticePaySettings isWorldpayCredentialsRegistered);

        PracticePaySettings Load();
    }
}
