namespace Brivino.Core.Entities
{
    /// <summary>
    /// A provider's name, address and phone, used in place of the practice's where set so.
    /// </summary>
    public class ProviderInfo
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MI { get; set; }
        public string Title { get; set; }
        public string Street1 { get; set; }
        public string Street2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
    }
}
