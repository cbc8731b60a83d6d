/*
 * Reports whether an eTrans account exists by calling userInfoDao.Load(1) and answering true when
 * it returns at least one entry.
 */
namespace Pelnero.BillingStatements.VerifyStatements
{
    using Pelnero.BillingStatements.Settings;
    using Brivino.Core;
    
    public class EtransAccountExistsService
    {
        private readonly IUserInfoDao userInfoDao;
        public static IFactory<EtransAccountExistsService> Factory { get; set; }

        public EtransAccountExistsService(IUserInfoDao userInfoDao)
        {
            this.userInfoDao = userInfoDao;
        }

        public bool HasEtransAccount()
        {
            return userInfoDao.Load(1).Count > 0;
        }
    }
}
