namespace Rallato.POAssist
{
    /// <summary>
    /// A mailing address of a patient; a part that is not known is empty.
    /// </summary>
    public partial class Address
    {
        public string Street { get; set; } = string.Empty;

        public string Street2 { get; set; } = string.Empty;

        public string City { get; set; } = string.Empty;

        public string State { get; set; } = string.Empty;

        public string Zip { get; set; } = string.Empty;

        /// <summary>The address's phone (the household's home phone).</summary>
        public string Phone { get; set; } = string.Empty;
    }
}
