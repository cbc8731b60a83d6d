/*
 * A thin entry point that hands a list of guarantor ids to the electronic-only statements use
 * case.
 */
using Brivino.Core;
using System.Collections.Generic;

namespace Pelnero.BillingStatements
{
    public class ElectronicBillingStatementsForGivenGuarantorsController
    {
        private readonly ElectronicOnlyBillingStatementsUseCase _electronicOnlyBillingStatementsUseCase;

        /// <summary>
        /// A settable static factory; nothing in this class reads or assigns it.
        /// </summary>
        public static IFactory<ElectronicBillingStatementsForGivenGuarantorsController> Factory { get; set; }

        public ElectronicBillingStatementsForGivenGuarantorsController(
            ElectronicOnlyBillingStatementsUseCase electronicOnlyBillingStatementsUseCase)
        {
            _electronicOnlyBillingStatementsUseCase = electronicOnlyBillingStatementsUseCase;
        }

        /// <summary>
        /// Forwards the list unchanged, so handling of an empty or null list rests with
        /// SendForGuarantors.
        /// </summary>
        public void Execute(List<int> guarantorIds)
        {
            _electronicOnlyBillingStatementsUseCase.SendForGuarantors(guarantorIds);
        }
    }
}
