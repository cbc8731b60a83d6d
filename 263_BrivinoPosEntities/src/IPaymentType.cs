namespace Brivino.Pos.Entities
{
    /// <summary>
    /// Payment Type Entity Interface.
    /// </summary>
    public interface IPaymentType
    {
        /// <summary>
        /// Gets the type description.
        /// </summary>
        string Description { get; }


        /// <summary>
        /// Gets the type identifier.
        /// </summary>
        byte Id { get; }


        /// <summary>
        /// Gets or sets a value indicating whether this instance is a DorroRix payment type.
        /// </summary>
        bool DorroRixPayment { get; set; }
    }
}
