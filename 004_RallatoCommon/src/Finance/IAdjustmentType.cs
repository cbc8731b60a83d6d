/*
 * Editable adjustment type: byte id, description and a flag for whether it is a charge.
 */
namespace Rallato.Common.Finance
{
    public interface IAdjustmentType
    {
        string Description { get; set; }
        byte Id { get; set; }
        bool IsChargeType { get; set; }
    }
}
