/*
 * Builds an EtransAccountExistsService through Ninject. The only interface this method maps is
 * IUserInfoDao, which it maps to UserInfoDao.
 */
using Pelnero.BillingStatements.VerifyStatements;
using Brivino.Core;
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Settings;

namespace Pelnero.Common.Main.Factories.BillingStatements
{
	public class EtransAccountExistsServiceFactory : NinjectFactory<EtransAccountExistsService>, IFactory<EtransAccountExistsService>
	{
		protected override void Configure()
		{
			Kernel.Bind<IUserInfoDao>().To<UserInfoDao>();
		}
	}
}
