namespace Brivino.Core.Entities
{
    /// <summary>
    /// The practice's name, address and phone as statements and receipts print them.
    /// </summary>
    public class PracticeSettings
    {
        public string SerialNumber { get; set; }
        public string PracticeName { get; set; }
        public string Street1 { get; set; }
        public string Street2 { get; set; }
        public string LastLine { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        public bool UseProviderSettings { get; set; }
    }
}
