/*
 * Per-provider report block: the provider name and its sections, a list created empty so callers
 * can add to it at once.
 */
using System.Collections.Generic;

namespace Report.PracticeGoalsAnalysis.Models
{
    public class PracticeGoalData
    {
        public PracticeGoalData()
        {
            Sections = new List<SectionData>();
        }

        public string Provider { get; set; }

        public List<SectionData> Sections { get; set; }
    }
}
