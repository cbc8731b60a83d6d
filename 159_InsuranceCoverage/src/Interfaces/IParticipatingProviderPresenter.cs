/*
 * Contract for a dialog about a carrier's providers. It receives both participating and
 * non-participating lists plus a providerApplies flag, and returns a bool.
 */
using InsuranceCoverage.Models;

using System.Collections.Generic;

namespace InsuranceCoverage.Interfaces {
    public interface IParticipatingProviderPresenter {
        bool Display(int carrierId, List<ParticipatingProvider> participatingProviders,
                     List<ParticipatingProvider> nonParticipatingProviders, bool providerApplies);
    }
}
