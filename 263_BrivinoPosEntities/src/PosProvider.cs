namespace Brivino.Pos.Entities
{
    public enum PosProvider : int
    {
        /// <summary>
        /// Unassigned is 0 and is the provider used by the parameterless constructors.
        /// </summary>
        Unassigned = 0,

        Moneris,

        Worldpay,

        WorldpayCloud,

        /// <summary>
        /// The DorroRix payment service itself, as 077's options provider factory names it; no stored provider
        /// value maps to it.
        /// </summary>
        DorroRix,
    }
}
