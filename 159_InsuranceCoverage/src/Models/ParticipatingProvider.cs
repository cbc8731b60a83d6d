/*
 * One provider row; the provider sorter reads Inactive to place inactive providers last by the
 * first column.
 */
namespace InsuranceCoverage.Models
{
    public class ParticipatingProvider
    {
        public string ProviderId { get; set; }
        public string LastNameFirstName { get; set; }
        public string Status { get; set; }
        public int UniqueProvId { get; set; }
        public bool Inactive { get; set; }
    }
}
