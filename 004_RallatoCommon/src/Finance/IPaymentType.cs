namespace Rallato.Common.Finance
{
    /// <summary>
    /// DorroRixPayment is the only settable member.
    /// </summary>
    public interface IPaymentType
    {
        string Description { get; }
        byte Id { get; }
        bool DorroRixPayment { get; set; }
    }
}
