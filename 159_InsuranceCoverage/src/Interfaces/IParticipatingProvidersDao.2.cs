/*
 * Contract for participating-provider data access over a caller's IConnection. LoadInsurance takes
 * the carrier id, but the three list getters take none, so their signatures alone do not name the
 * carrier they describe. Save writes the participating list along with a useList flag.
 */
using Rallato.Persist.Common;
using InsuranceCoverage.Models;

using System.Collections.Generic;

namespace InsuranceCoverage.Interfaces {
    public interface IParticipatingProvidersDao {
        bool LoadInsurance(IConnection connection, int carrierId);
        List<ParticipatingProvider> GetParticipatingProvidersList(IConnection connection);
        List<ParticipatingProvider> GetNonParticipatingProvidersList(IConnection connection);
        List<ParticipatingProvider> GetAllProvidersList(IConnection connection);
        bool Save(IConnection connection, int carrierId, bool useList, List<ParticipatingProvider> participating);
    }
}
