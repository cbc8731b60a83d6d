/*
 * Hands a carrier id, a useList flag and the provider list to
 * SaveParticipatingProvidersUseCase.SaveData. This controller depends on that concrete class
 * rather than on an interface.
 */
using Brivino.Core;
using InsuranceCoverage.Interfaces;
using InsuranceCoverage.UseCases;
using System.Collections.Generic;

namespace InsuranceCoverage.Controllers
{
    public class SaveParticipatingProvidersController
    {
        private readonly SaveParticipatingProvidersUseCase _useCase;
        /// <summary>
        /// Factory has no initializer, so it is null until assigned.
        /// </summary>
        public static IFactory<SaveParticipatingProvidersController> Factory { get; set; }

        public SaveParticipatingProvidersController(SaveParticipatingProvidersUseCase usecase)
        {
            _useCase = usecase;
        }      

        public void Execute(int carrierId, bool useList, List<Models.ParticipatingProvider> participating)
        {
            _useCase.SaveData(carrierId, useList, participating);
        }
    }
}
