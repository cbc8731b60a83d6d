/*
 * Loads all insurance carriers over a connection that the caller supplies and manages.
 */
using System.Collections.Generic;
using Rallato.Persist.Common;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.Interfaces
{
	public interface ICarrierDao
	{
		List<InsuranceCarrier> LoadCarriers(IConnection connection);
	}
}
