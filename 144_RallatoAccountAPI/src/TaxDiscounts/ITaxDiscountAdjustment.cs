/*
 * A tax discount entry that is an adjustment, adding id, note, type and linked patient.
 */
using Rallato.Common.Finance;
using Rallato.POAssist.Account;

namespace Rallato.AccountAPI.TaxDiscounts
{
    public interface ITaxDiscountAdjustment : ITaxDiscountEntry
    {
        int Id { get; set; }
        string NoteText { get; set; }
        IAdjustmentType Type { get; set; }
        ITransactionPatient LinkedTo { get; set; }
    }
}
