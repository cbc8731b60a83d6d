namespace ClaimsApi.Business
{
    /// <summary>
    /// Corrected provider details carried to the save step; PelneroProvId identifies the provider
    /// record.
    /// </summary>
    public class ProviderSaveData
    {
        public string StreetAddress1 { get; set; }
        public string StreetAddress2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// NPI and TIN are held as plain strings, so any format check happens elsewhere.
        /// </summary>
        public string NPI { get; set; }
        public string TIN { get; set; }
        public string PelneroProvId { get; set; }
    }
}
