using Brivino.Core.Entities;
using Pelnero.Common.Entities;
using Rallato.PaymentImport.Entities;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.PORep.Misc;

namespace Rallato.PaymentImport.DataAccess
{
    /// <summary>
    /// The practice's data-services (eTrans) account: the first esuserinfo row of the DataServices
    /// type, the same row 108 takes its token credentials from.
    /// </summary>
    public class DataServicesCredentialsDao : IDataServicesCredentialsDao, IDataIdDao
    {
        public bool Exists()
        {
            return esUserInfoRecord.LoadUserInfoByType(null, (short)EServicesUserType.DataServices).Count > 0;
        }

        public DataServicesSettings Load()
        {
            var records = esUserInfoRecord.LoadUserInfoByType(null, (short)EServicesUserType.DataServices);
            // No row gives empty settings, which the callers read as no account.
            if (records.Count == 0)
                return new DataServicesSettings(true);

            return new DataServicesSettings
            {
                UserName = records[0].UserName,
                Password = records[0].UnMaskedPass(),
                ApiKey = records[0].API_Token
            };
        }

        public string GetAccountName(IDataId dataId)
        {
            return (dataId as DataServicesSettings)?.UserName;
        }
    }
}
