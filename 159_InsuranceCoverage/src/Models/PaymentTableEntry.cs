/*
 * Holds one fee-table row for a procedure code: the fee, the allowed amount, their modification
 * dates and a validity flag. The setters normalize what they receive.
 */
namespace InsuranceCoverage.Models
{
  using System;

  public class PaymentTableEntry
  {
    private decimal? _fee;
    private decimal? _allowedAmt;
    private string _adaCode = string.Empty;
    private string _orgAdaCode = string.Empty;

    #region Values

    public DateTime PaymentModifiedDate { get; set; }

    public DateTime AllowedAmountModifiedDate { get; set; }

    public string AdaCode
    {
      get
      {
        return _adaCode;
      }
      set
      {
        // Null is stored as an empty string, so readers never see a null code; OrgAdaCode follows
        // the same rule.
        _adaCode = value ?? string.Empty;
      }
    }

    public string Description { get; set; }

    public decimal? Fee
    {
      get
      {
        return _fee;
      }
      set
      {
        if (_fee == value)
        {
          return;
        }
        // Clamps the fee to the range 0 to 99,999.99, so -5 becomes 0 and 123456 becomes
        // 99,999.99. Null stays null and clears the fee.
        _fee = value.HasValue ? Math.Min(Math.Max(value.Value, 0M), 99999.99M) : value;
      }
    }

    public decimal? AllowedAmount
    {
      get
      {
        return _allowedAmt;
      }
      set
      {
        if (_allowedAmt == value)
        {
          return;
        }
        // Uses the same clamping and null handling as Fee.
        _allowedAmt = value.HasValue ? Math.Min(Math.Max(value.Value, 0M), 99999.99M) : value;
      }
    }

    public bool IsValid { get; set; }

    public string OrgAdaCode
    {
      get
      {
        return _orgAdaCode;
      }
      set
      {
        _orgAdaCode = value ?? string.Empty;
      }
    }
    #endregion
  }
}
