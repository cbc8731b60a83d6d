/*
 * Plain adjustment-type record whose Description starts empty rather than null.
 */
namespace Rallato.Common.Finance
{
    public class AdjustmentType : IAdjustmentType
    {
        public AdjustmentType()
        {
            Description = string.Empty;
        }

        public string Description { get; set; }

        public byte Id { get; set; }

        public bool IsChargeType { get; set; }
    }
}
