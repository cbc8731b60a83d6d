/*
 * A named block of production rows with total and average rows. The name constructor chains to the
 * default one, so Productions is never left null.
 */
using System.Collections.Generic;

namespace Report.PracticeGoalsAnalysis.Models
{
    public class SectionData
    {
        public SectionData()
        {
            Productions = new List<ProductionData>();
        }

        public SectionData(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        public List<ProductionData> Productions { get; set; }

        public ProductionData Total { get; set; }

        public ProductionData Average { get; set; }
    }
}
