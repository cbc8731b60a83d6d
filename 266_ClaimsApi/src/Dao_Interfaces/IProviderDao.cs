/*
 * Declares provider lookups: a record by id, a specialty string from two byte codes, and a
 * reference value per provider, definition id and insurance company. It also has a call to clear
 * the provider list.
 */
using Rallato.PORep.Practice;
using Rallato.Persist.Common;

namespace ClaimsApi.Dao_Interfaces
{
    public interface IProviderDao
    {
        ProviderRecord Load(string providerId, IConnection connection);
        void ClearProviderList();
        string LoadProviderSpecialtyString(byte defType, byte specialty, IConnection connection);
        string LoadRef(string providerId, string defId, int insuranceCompanyId, IConnection connection);
    }
}
