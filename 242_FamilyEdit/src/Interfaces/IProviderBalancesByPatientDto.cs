/*
 * Internal display row whose Balance is a string rather than a number.
 */
namespace FamilyEdit.Interfaces
{
  interface IProviderBalancesByPatientDto
  {
    string Name { get; set; }
    string Balance { get; set; }
    string Prov { get; set; }
    string Family { get; set; }
  }
}
