/*
 * Reads, saves and deletes a carrier's participating providers over a caller-supplied connection.
 * Saving takes the whole collection for one carrier.
 */
using Rallato.Persist.Common;
using InsuranceCoverage.Models;
using System.Collections.Generic;

namespace InsuranceCoverage.Interfaces
{
    public interface IParticipatingProvidersDao
    {
        List<ParticipatingProvider> GetParticipatingProviders(IConnection con, int recCarrierId);

        void SaveProviders(IConnection connection, int carrierId, ICollection<ParticipatingProvider> participatingProviders);

        void DeleteProvidersByCarrierId(IConnection connection, int carrierId);
    }
}
