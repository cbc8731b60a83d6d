/*
 * Shows the participating provider dialog for a carrier. The two provider lists and the uses-list
 * flag are loaded into a view model and passed to the view, and the flag is read back afterwards.
 */
using System.Collections.Generic;
using Brivino.Gui.Mvvm;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using InsuranceCoverage.ViewModels;

namespace InsuranceCoverage.Presenters
{
  public class ParticipatingProviderPresenter : IParticipatingProviderPresenter
  {
    private readonly IParticipatingProviderView _participatingProviderView;

    public ParticipatingProviderPresenter(IParticipatingProviderView participatingProviderView)
    {
      _participatingProviderView = participatingProviderView;
    }
    
    public bool Display(int carrierId, List<ParticipatingProvider> participatingProviders, List<ParticipatingProvider> nonParticipatingProviders, bool providerApplies)
    {
      var viewModel = new ParticipatingProviderViewModel(_participatingProviderView)
      {
        ParticipatingProviders = participatingProviders, NonParticipatingProviders = nonParticipatingProviders,
        UsesParticipatingProviders = providerApplies, CarrierId = carrierId
      };

      _participatingProviderView.View(viewModel);
      // Read after View returns, so it reflects any change made to the view model while it was
      // shown.
      return viewModel.UsesParticipatingProviders;
    }
  }
}
