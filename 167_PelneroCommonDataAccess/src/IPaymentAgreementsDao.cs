/*
 * Declares loading payment agreements together with their data as a list.
 */
using System.Collections.Generic;
using Pelnero.Common.Entities;

namespace Pelnero.Common.DataAccess
{
	public interface IPaymentAgreementsDao
	{
		List<IPaymentAgreementWithData> Load();
	}
}
