/*
 * Persists a carrier's participating provider settings by passing the carrier id, use-list flag
 * and provider list to the insurance service. It returns the service's bool result.
 */
using System.Collections.Generic;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.UseCases
{
  public class SaveParticipatingProvidersUseCase
  {
    readonly IInsuranceService _dao;

    public SaveParticipatingProvidersUseCase(IInsuranceService dao)
    {
      _dao = dao;
    }

    public bool SaveData(int carrierId, bool useList, List<ParticipatingProvider> participating)
    {
      return _dao.Save(carrierId, useList, participating);
    }
  }
}
