/*
 * Provides the payment request service from a kernel that binds the feature flipper through its
 * interface, the data services DAO and credentials DAO, a URL service, and the journal and patient
 * record DAOs, and that loads the global settings and options DAO modules.
 */
using Pelnero.BillingStatements.DataAccess.Daos;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.Common.Entities;
using Pelnero.Common.Main.Factories.Bindings;
using Pelnero.Common.Services.Url;
using Rallato.PaymentImport.DataAccess;
using Rallato.PaymentImport.Entities.Daos;
using Rallato.RequestToPay.DataAccess;
using Brivino.Core;
using Brivino.Pos.Core.FeatureFlipper;
using Ninject;
using Ninject.Modules;

namespace Pelnero.Common.Main.Factories
{
	public class SendPaymentRequestServiceFactory : NinjectFactory<SendPaymentRequestService>, IFactory<SendPaymentRequestService>
	{
		protected override void Configure()
		{
			// Here the feature flipper is injected through IPosFeatureFlipperService rather than
			// reached through its static factory, as the card factories do.
			Kernel.Bind<IPosFeatureFlipperService>().To<FeatureFlipperService>();
			Kernel.Bind<IDataServicesDao>().To<DataServicesDao>();
			Kernel.Bind<IUrlService>().To<UrlService>();
			Kernel.Bind<IDataServicesCredentialsDao>().To<DataServicesCredentialsDao>();

			Kernel.Bind<IJournalDao>().To<JournalDao>();
			Kernel.Bind<IPatientRecordDao>().To<Pelnero.DataAccess.Faircom.PatientRecordDao>();

			Kernel.Load(new INinjectModule[] { new GlobalSettingsServiceBindings() });
			Kernel.Load(new INinjectModule[] { new OptionsDaoBindings() });
		}
	}
}
