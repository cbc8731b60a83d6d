using Rallato.PORep;
using Rallato.PORep.Misc;

namespace Rallato.POAssist.Account
{
    /// <summary>
    /// How a tax/discount posts: the two charge types as completed procedures of the definition's procedure code,
    /// an adjustment type as an adjustment of the definition's adjustment type. The Treatment Planner may post
    /// only charges (as treatment-planned procedures): its two names are those of the charge types.
    /// </summary>
    public enum TaxDiscountType : short
    {
        Adjustment = 0,
        TaxCharge = 1,
        DiscountCharge = 2,
        TreatmentPlanned = TaxCharge,
        TreatmentPlanner = DiscountCharge
    }

    /// <summary>
    /// A tax/discount definition of the practice (144's tax/discount window and the Treatment Planner's planned tax).
    /// </summary>
    public interface ITaxDiscountDefinition
    {
        string Description { get; }
        TaxDiscountType Type { get; }
        /// <summary>A whole-number percentage of the procedures' amount.</summary>
        decimal Percent { get; }
        bool IsRounded { get; }
        bool UseFeeSchedule { get; }
        int FeeScheduleType { get; }
        bool IsChargeType { get; }
        ProcedureCodeRecord GetProcedureCodeObject();
        DefAdjustmentRecord GetAdjustmentDefinitionObject();
    }
}
