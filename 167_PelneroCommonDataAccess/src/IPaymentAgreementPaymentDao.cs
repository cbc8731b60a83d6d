/*
 * Declares one operation, keyed by payment id, that runs on a connection the caller supplies.
 */
using Rallato.Persist.Common;

namespace Pelnero.Common.DataAccess
{
	public interface IPaymentAgreementPaymentDao
	{
		#region Public methods

		void ClearPaymentFromPaymentAgreement(IConnection connection, int paymentId);

		#endregion Public methods
	}
}
