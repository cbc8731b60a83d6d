/*
 * Describes an adjustment type through IAdjustmentType.
 */
using System;

namespace Brivino.Pos.Entities
{
    public class AdjustmentType : IAdjustmentType
    {
        public string Description { get; set; }
        public byte Id { get; set; }
        public bool IsChargeType { get; set; }

        public AdjustmentType()
        {
            // Description starts empty rather than null, so it can be read before being set.
            Description = String.Empty;
        }
    }
}
