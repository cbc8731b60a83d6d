/*
 * Procedure row in a tax discount: chart status, code id and text, billing and treatment-plan
 * flags, and note.
 */
using Rallato.Common.Progress;

namespace Rallato.AccountAPI.TaxDiscounts
{
    public interface ITaxDiscountProcedure : ITaxDiscountEntry
    {
        EChartStatus ChartStatus { get; set; }
        int CodeId { get; set; }
        bool DoNotBillining { get; set; }
        string Code { get; set; }
        string NoteText { get; set; }
        bool IsTreatmentPlanned { get; set; }
    }
}
