/*
 * Internal pair of provider id and decimal balance.
 */
namespace FamilyEdit.Interfaces
{
  interface IProviderBalanceDto
  {
    string ProviderId { get; set; }
    decimal Balance { get; set; }
  }
}
