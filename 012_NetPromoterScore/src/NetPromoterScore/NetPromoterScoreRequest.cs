/*
 * Carries user, practice and version identifiers into the presenter's Present method.
 */
namespace NetPromoterScore
{
    public class NetPromoterScoreRequest
    {
        public string UserId { get; set; }
        public string PracticeId { get; set; }
        public string PelneroVersion { get; set; }
    }
}
