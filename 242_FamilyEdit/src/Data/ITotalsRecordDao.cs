/*
 * Holds one set of totals keyed by a provider id string. LoadTotalsRec fills it for that provider,
 * and UpdateRecord writes it back. Besides the family count, it carries five receivable buckets, a
 * credit balance, and charge and payment amounts with their year-to-date counterparts, all
 * decimals.
 */
using Rallato.Persist.Common;


namespace FamilyEdit.Data
{
 public interface ITotalsRecordDao
 {
  string ProvId { get; set; }
  decimal Rec_0 { get; set; }
  decimal Rec_30 { get; set; }
  decimal Rec_60 { get; set; }
  decimal Rec_90 { get; set; }
  decimal Rec120 { get; set; }
  decimal CurrentCreditBalance { get; set; }
  decimal TotalCharges { get; set; }
  decimal ChargesAdj { get; set; }
  decimal Payments { get; set; }
  decimal PaymentsAdj { get; set; }
  decimal ChargesYTD { get; set; }
  decimal ChargesadjYTD { get; set; }
  decimal PaymentsYTD { get; set; }
  decimal PaymentsadjYTD { get; set; }
  int FamilyCount { get; set; }
  
  void LoadTotalsRec(string provId, IConnection con);
  bool UpdateRecord(IConnection con);
 }
}
