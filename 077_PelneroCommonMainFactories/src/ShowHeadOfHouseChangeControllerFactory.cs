/*
 * Wires the head-of-house change controller to a warning dialog as its view and to Faircom DAOs
 * for patients and card tokens. PaymentAgreementForPatient is bound as the payment agreement DAO.
 */
using Pelnero.Common.Entities;
using Pelnero.DataAccess.Faircom;
using Rallato.Controls.HeadOfHouseChange;
using Brivino.Core;
using Brivino.Pos.Core.Patient;
using Brivino.Pos.Core.TokenizeCreditCard;

namespace Pelnero.Common.Main.Factories
{
	public class ShowHeadOfHouseChangeControllerFactory : NinjectFactory<ShowHeadOfHouseChangeController>, IFactory<ShowHeadOfHouseChangeController>
	{
		protected override void Configure()
		{
			Kernel.Bind<IPaymentAgreementDao>().To<PaymentAgreementForPatient>();
			Kernel.Bind<ICreditCardTokenDao>().To<CreditCardTokenDao>();

			Kernel.Bind<IShowHeadOfHouseChangeView>().To<HeadOfHouseChangeWarningDlg>();
			Kernel.Bind<IPatientDao>().To<PatientDao>();
		}
	}
}
