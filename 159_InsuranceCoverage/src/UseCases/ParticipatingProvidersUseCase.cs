/*
 * Loads a carrier's participating and non-participating providers from the insurance service and
 * shows them for editing. A lighter call returns only the participating list.
 */
using System.Collections.Generic;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
// ReSharper disable InconsistentNaming

namespace InsuranceCoverage.UseCases
{
  public class ParticipatingProvidersUseCase : IParticipatingProvidersUseCase
  {
    readonly IInsuranceService _dao;
    private readonly IParticipatingProviderPresenter _participatingProviderPresenter;

    public ParticipatingProvidersUseCase(IInsuranceService dao, IParticipatingProviderPresenter presenter)
    {
      _dao = dao;
      _participatingProviderPresenter = presenter;
    }

    public bool ShowParticipatingProviders(int carrierId)
    {
      // Runs before the list getters, which take no carrier id. It returns whether the
      // participating provider list applies to this carrier.
      bool providerApplies = _dao.LoadInsurance(carrierId);

      var provList = _dao.GetParticipatingProvidersList();
      var non_provList = _dao.GetNonParticipatingProvidersList();

      // With no participating providers and the flag off, the non-participating side is filled
      // with every provider instead.
      if (provList.Count == 0 && !providerApplies)
      {
        non_provList = _dao.GetAllProvidersList();
      }
      
      return _participatingProviderPresenter.Display(carrierId, provList, non_provList, providerApplies);
    }

    public List<ParticipatingProvider> LoadParticipatingProviders(int carrierId)
    {
      // The return value is ignored; only the participating list is returned.
      _dao.LoadInsurance(carrierId);
      return _dao.GetParticipatingProvidersList();
    }
  }
}
