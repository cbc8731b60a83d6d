namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Adjustment Type Entity Interface.
    /// </summary>
    public interface IAdjustmentType
    {
        /// <summary>
        /// Gets or sets the type description.
        /// </summary>
        string Description { get; set; }


        /// <summary>
        /// Gets or sets the type identifier.
        /// </summary>
        byte Id { get; set; }



        /// <summary>
        /// Gets or sets a value indicating whether this instance is a charge type.
        /// </summary>
        bool IsChargeType { get; set; }
    }
}
