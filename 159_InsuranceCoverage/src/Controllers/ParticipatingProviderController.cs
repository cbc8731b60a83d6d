/*
 * Passes a carrier id to the participating-providers use case, either to show the providers and
 * return the use case's bool, or to load and return them as a list.
 */
using Brivino.Core;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.Models;
using System.Collections.Generic;

namespace InsuranceCoverage.Controllers
{
    public class ParticipatingProviderController
    {
        private readonly IParticipatingProvidersUseCase _useCase;
        /// <summary>
        /// Factory has no initializer, so it stays null until something assigns it.
        /// </summary>
        public static IFactory<ParticipatingProviderController> Factory { get; set; }

        public ParticipatingProviderController(IParticipatingProvidersUseCase uc)
        {
            _useCase = uc;
        }        

        public bool Execute(int carrierId)
        {
            return _useCase.ShowParticipatingProviders(carrierId);
        }

        public List<ParticipatingProvider> ExecuteParticipatingOnly(int carrierId)
        {
            return _useCase.LoadParticipatingProviders(carrierId);
        }
    }
}
