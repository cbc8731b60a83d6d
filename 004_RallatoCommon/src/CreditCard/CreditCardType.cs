/*
 * Short card brand; Unknown is zero, and Other covers any remaining brand.
 */
namespace Rallato.Common.CreditCard
{
    public enum CreditCardType : short
    {
        Unknown = 0,
        AmericanExpress,
        Diners,
        Discover,
        Jcb,
        MasterCard,
        PinDebit,
        Visa,
        Other
    }
}
