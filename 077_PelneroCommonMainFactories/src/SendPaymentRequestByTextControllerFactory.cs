/*
 * Builds the controller that sends a payment request by text message. It binds the controller's
 * WPF window and command factory, the request-to-pay service and enrollment window, an insurance
 * estimator, a Faircom patient record DAO and the permissions use case. All of these resolve from
 * this factory's own kernel on the first Make call.
 */
using Pelnero.BillingStatements;
using Pelnero.Common.Entities;
using Rallato.Common.Mvvm;
using Rallato.Common.Security;
using Rallato.RequestToPay;
using Rallato.RequestToPay.UI;
using Rallato.Shared.Legacy;
using Brivino.Core;
using Brivino.Gui.Mvvm;
using Ninject.Modules;
using IPermissionsUseCase = Rallato.Common.Security.IPermissionsUseCase;

namespace Pelnero.Common.Main.Factories
{
	public class SendPaymentRequestByTextControllerFactory : NinjectFactory<SendPaymentRequestByTextController>, IFactory<SendPaymentRequestByTextController>
	{
		protected override void Configure()
		{
			Kernel.Bind<ISendPaymentRequestByTextWindow>().To<SendPaymentRequestByTextWindow>();
			Kernel.Bind<ICommandFactory>().To<CommandFactoryWpf>();
			Kernel.Bind<IInsuranceEstimator>().To<Pelnero.BillingStatements.DataAccess.InsuranceEstimator>();
			Kernel.Bind<IRequestToPayService>().To<RequestToPayService>();

			Kernel.Bind<IRequestToPayEnrollmentWindow>().To<RequestToPayEnrollmentWidow>();
			Kernel.Bind<IPatientRecordDao>().To<Pelnero.DataAccess.Faircom.PatientRecordDao>();

			// The alias at the top pins IPermissionsUseCase to Rallato.Common.Security, so this binds
			// that interface and no same-named one.
			Kernel.Bind<IPermissionsUseCase>().To<PermissionsUseCase>();
		}
	}
}
