/*
 * Contract to load a carrier's participating providers, and to show them for a carrier with a bool
 * result.
 */
using InsuranceCoverage.Models;

using System.Collections.Generic;

namespace InsuranceCoverage.Interfaces
{
    public interface IParticipatingProvidersUseCase
    {
        List<ParticipatingProvider> LoadParticipatingProviders( int carrierId );

        bool ShowParticipatingProviders( int carrierId );
    }
}
