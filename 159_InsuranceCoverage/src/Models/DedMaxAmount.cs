/*
 * A plain settable record of amounts for a plan, identified by plan, description, party and
 * patient ids and classified by entity, network and year flags.
 */
using Rallato.Common.Insurance;

namespace InsuranceCoverage.Models
{
  public class DedMaxAmount
  {
    public int Planid { get; set; }

    public int Descriptionid { get; set; }

    public EEntityFlag EntityFlag { get; set; }

    public EInsOutOfNetworkFlag IsOutOfNetwork { get; set; }

    public decimal IndvAnnualAmount { get; set; }

    public int DedMaxId { get; set; }

    public EInsYearFlag YearFlag { get; set; }

    public int InsPartyId { get; set; }

    public int PatientId { get; set; }

    public decimal IndvLifetimeAmount { get; set; }

    public decimal FamilyAnnualAmount { get; set; }

    /// <summary>
    /// Leaves every property at its default value.
    /// </summary>
    public DedMaxAmount()
    {
    }
  }
}
