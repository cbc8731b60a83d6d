/*
 * One aggregated count of a keyword used by one user in one use mode.
 */
namespace TrackDBAccess.Models
{
    public class FaircomSubmissionData
    {
        public string User { get; set; }
        public string Keyword { get; set; }
        public int Count { get; set; }
        public string UseMode { get; set; }
    }
}
