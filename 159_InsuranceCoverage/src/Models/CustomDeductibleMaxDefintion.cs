/*
 * Holds an id, a description and a byte deductible flag for a custom definition.
 */
namespace InsuranceCoverage.Models
{
  public class CustomDeductibleMaxDefintion
  {
    public int Id { get; set; }
    public string Description { get; set; }
    public byte IsDeductible { get; set; }
  }
}
