namespace Rallato.Common.Claims
{
    /// <summary>
    /// Read-only address attached to a claim patient or subscriber.
    /// </summary>
    public interface IClaimAddress
    {
        int AddressId { get; }
        string Street { get; }
        string Street2 { get; }
        string City { get; }
        string Country { get; }
        string Zip { get; }
        string State { get; }
    }
}
