/*
 * View model contract for a carrier's exception list. It exposes the exceptions, procedure codes,
 * the selected rows, enable flags for each action, an out-of-network mode flag, and operations to
 * add, remove, split and copy exceptions. GetChangedExceptions yields only the edited subset.
 */
using InsuranceCoverage.Models;
using Pelnero.Common.Entities;
using System.Collections.Generic;


namespace InsuranceCoverage.Interfaces
{
    public interface IInsuranceExceptionsViewModel : IDirtySupportViewModel
    {
	    bool IsEditMode { get; set; }
        List<InsException> Exceptions { get; set; }
        List<ProcedureCode> ProcedureCodes { get; }
        /// <summary>
        /// The selection is untyped, so implementers must cast entries to InsException.
        /// </summary>
        List<object> Selected { get; set; }
        bool AddEnabled { get; }
        bool DeleteEnabled { get; }
        bool Split3WayEnabled { get; }
        bool CopySelectedExceptionEnabled { get; }
        bool EditEnabled { get; }
        bool CopyFromCarrierEnabled { get; }
        bool IsOutOfNetworkMode { get; }
        bool CopyTemplateExceptionsEnabled { get; }
        bool CopyTemplateExceptionsVisible { get; }

        IEnumerable<InsException> GetChangedExceptions();
        void Add(InsException exception);
        void EditCell();
        /// <summary>
        /// RemoveExceptions returns bool, unlike the void Add methods.
        /// </summary>
        bool RemoveExceptions(List<InsException> insExceptions);
        void AddRangeOfExceptions(List<InsException> getResults);
        /// <summary>
        /// splitInto3 chooses a three-way split; Split3WayEnabled gates that option separately.
        /// </summary>
        List<InsException> SplitSelectedException(bool splitInto3);
        void CopyFromCarrier();
        void CopyTemplateExceptions();
    }
}
