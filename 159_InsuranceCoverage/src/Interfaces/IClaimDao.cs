/*
 * Claim load and save operations over a caller-supplied connection. Only LoadClaim and Save mark
 * the connection NotNull.
 */
using Rallato.Persist.Common;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.Interfaces
{
	public interface IClaimDao
	{
		Claim LoadClaim([Annotations.NotNull] IConnection connection, int claimId);
		void Save([Annotations.NotNull] IConnection connection, Claim claim);
		void UpdateSecondaryClaimEstimate(IConnection con, Claim claim);
	}
}
