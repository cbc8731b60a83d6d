/*
 * View model for a tab's maximums and deductibles. It holds the coverage objects, the original
 * amounts, a control state, and the claim network. It offers add and remove of amounts, and date
 * or network changes that take the target network.
 */
using Rallato.Common.Insurance;
using InsuranceCoverage.Models;
using System.Collections.Generic;

namespace InsuranceCoverage.Interfaces
{
    public interface IInsuranceMaxAndDedViewModel
    {
        bool DeleteMaxDedEnabled { get; }
        InsuranceDeductibleCoverages InsuranceDeductables { get; set; }
        InsuranceMaximumCoverages InsuranceMaximums { get; set; }
        MaxAndDedControlState State { get;}
        /// <summary>
        /// OriginalMaxAndDed is settable, so callers can set the baseline list of amounts.
        /// </summary>
        List<DedMaxAmount> OriginalMaxAndDed { get; set; }
        EDedMaxNetwork ClaimNetwork { get; set; }
        void Remove(DedMaxAmount context);
        void Add(DedMaxAmount mdAmount);
       void ChangeDate(DedMaxAmount mdAmount, EDedMaxNetwork network);
       void ChangeNetwork(DedMaxAmount mdAmount, EDedMaxNetwork network);
    }
}
