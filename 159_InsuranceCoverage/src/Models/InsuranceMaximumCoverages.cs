/*
 * Pairs lists of current-year and previous-year maximum amounts; both lists start empty rather
 * than null.
 */
using InsuranceCoverage.Helper;
using System.Collections.Generic;

namespace InsuranceCoverage.Models
{
  public class InsuranceMaximumCoverages
  {
    public List<InsPlanCoverageMaximumAmounts> CurrentYearMaximums { get; set; } = new List<InsPlanCoverageMaximumAmounts>();

    public List<InsPlanCoverageMaximumAmounts> PreviousYearMaximums { get; set; } = new List<InsPlanCoverageMaximumAmounts>();
  }
}
