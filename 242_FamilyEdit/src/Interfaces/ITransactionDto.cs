/*
 * Describes a display row for a transaction: Date is a DateTime, while Amount and the other fields
 * are strings.
 */
using System;

namespace FamilyEdit.Interfaces
{
  public interface ITransactionDto
  {
    DateTime Date { get; set; }
    string Name { get; set; }
    string Code { get; set; }
    string Description { get; set; }
    string Amount { get; set; }
    string Prov { get; set; }
    string Family { get; set; }
  }
}
