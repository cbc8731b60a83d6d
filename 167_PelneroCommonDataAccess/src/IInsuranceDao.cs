/*
 * Declares payor loading and a default-payor update that runs on a caller-supplied connection.
 */
using System.Collections.Generic;
using Pelnero.Common.Entities;
using Rallato.Persist.Common;

namespace Pelnero.Common.DataAccess
{
	public interface IInsuranceDao
	{
		List<Payor> GetPayors();
		bool UpdateIsDefault(IConnection conn, Payor selectedPayor);
	}
}
