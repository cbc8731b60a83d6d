/*
 * Wraps an optional existing payment and five feature flags, and answers questions about that
 * payment: what kind it is, its receipt fields, and whether its void and receipt time windows
 * apply. Most properties first check HasExistingPayment or HasExistingDorroRixPaymentWithReceipt
 * and fall back to 0, false or an empty string, so callers can query them without guarding.
 * ExistingDorroRixReceiptStatus and ExistingDorroRixReceiptId have no such guard. Time-based
 * answers go through GetCurrentTime, which uses the injected ITime or a PaymentTime created on
 * first use.
 */
using System;
using System.Collections.Generic;
using Pelnero.Common.Entities;
using Brivino.Pos.Entities;
using Brivino.Pos.Core.Ledger;
using Brivino.Core.Entities;


namespace Pelnero.Finance.Core
{
  public class PaymentModel
  {
    /// <summary>
    /// May be null; in that case GetTimeClass creates a PaymentTime on first use and keeps it here.
    /// </summary>
    private ITime time;
    /// <summary>
    /// Hour of day, 22:00, that closes a day's batch for IsVoidBatchTimePassed.
    /// </summary>
    private const int BatchHour = 22;

    protected readonly DorroRixment existingPayment;
    /// <summary>
    /// Override for IsCareCreditPayment; while it is null, the value is derived from the payment
    /// record.
    /// </summary>
    private bool? hasCareCreditPayment;

    public PaymentModel(bool isDorroRixEnabled, bool isDorroRixVoidEnabled, bool isDorroRixRefundEnabled, bool isDorroRixSaveCardEnabled, bool isDorroRixReprintEnabled, ITime time)
    {
      this.time = time;
      existingPayment = null;
      IsDorroRixEnabled = isDorroRixEnabled;
      IsDorroRixVoidEnabled = isDorroRixVoidEnabled;
      IsDorroRixRefundEnabled = isDorroRixRefundEnabled;
      IsDorroRixSaveCardEnabled = isDorroRixSaveCardEnabled;
      IsDorroRixReprintEnabled = isDorroRixReprintEnabled;
      CreditCardTokenDatas = new List<CreditCardTokenData>();
    }

    /// <summary>
    /// Keeps the caller's list as CreditCardTokenDatas instead of starting with an empty one.
    /// </summary>
    public PaymentModel(bool isDorroRixEnabled, bool isDorroRixVoidEnabled, bool isDorroRixRefundEnabled, bool isDorroRixSaveCardEnabled, bool isDorroRixReprintEnabled, List<CreditCardTokenData> creditCardTokenDatas, ITime time)
    {
      this.time = time;
      existingPayment = null;
      IsDorroRixEnabled = isDorroRixEnabled;
      IsDorroRixVoidEnabled = isDorroRixVoidEnabled;
      IsDorroRixRefundEnabled = isDorroRixRefundEnabled;
      IsDorroRixSaveCardEnabled = isDorroRixSaveCardEnabled;
      IsDorroRixReprintEnabled = isDorroRixReprintEnabled;
      CreditCardTokenDatas = creditCardTokenDatas;
    }

    /// <summary>
    /// The only constructor that stores an existing payment; the other two leave it null, so every
    /// HasExisting property is false for them.
    /// </summary>
    public PaymentModel(DorroRixment existingPayment, bool isDorroRixEnabled,
      bool isDorroRixVoidEnabled, bool isDorroRixRefundEnabled,
      bool isDorroRixSaveCardEnabled, bool isDorroRixReprintEnabled, bool posProviderIsCurrent, ITime time)
    {
      this.time = time;
      this.existingPayment = existingPayment;
      IsDorroRixEnabled = isDorroRixEnabled;
      IsDorroRixVoidEnabled = isDorroRixVoidEnabled;
      IsDorroRixRefundEnabled = isDorroRixRefundEnabled;
      IsDorroRixSaveCardEnabled = isDorroRixSaveCardEnabled;
      IsDorroRixReprintEnabled = isDorroRixReprintEnabled;
      CreditCardTokenDatas = new List<CreditCardTokenData>();
    }

    public bool IsDorroRixEnabled { get; }
    public bool IsDorroRixVoidEnabled { get; }
    public bool IsDorroRixRefundEnabled { get; }
    public bool IsDorroRixReprintEnabled { get; }
    public bool IsDorroRixSaveCardEnabled { get; }
    public List<CreditCardTokenData> CreditCardTokenDatas { get; private set; }

    public bool HasExistingPayment
    {
      get { return existingPayment != null; }
    }

    public bool HasExistingDorroRixPayment
    {
      get { return HasExistingPayment && existingPayment.PaymentRecord.IsDorroRix; }
    }

    public bool HasExistingPowerPayPayment
    {
      // A nonzero EasyPayTransId marks the payment as PowerPay.
      get { return HasExistingPayment && (existingPayment.PaymentRecord.EasyPayTransId != 0); }
    }

    public bool HasExistingDorroRixPaymentWithReceipt
    {
      get { return HasExistingDorroRixPayment  && existingPayment.CreditCardReceipt != null; }
    }

    public bool HasExistingCareCreditPayment
    {
      get { return IsCareCreditPayment; }
    }

    /// <summary>
    /// Throws if there is no existing payment or no receipt; check
    /// HasExistingDorroRixPaymentWithReceipt first.
    /// </summary>
    public CreditCardReceiptTransactionStatus ExistingDorroRixReceiptStatus
    {
      get { return existingPayment.CreditCardReceipt.TransactionStatus; }
    }

    /// <summary>
    /// Like the status, this reads the receipt with no null check, so guard it with
    /// HasExistingDorroRixPaymentWithReceipt.
    /// </summary>
    public IDataId ExistingDorroRixReceiptId
    {
      get { return existingPayment.CreditCardReceipt.DataId; }
    }

    /// <summary>
    /// True once the batch cutoff after the receipt's transaction has passed, and also true when
    /// there is no receipt. The cutoff is 22:00 on the transaction date, or 22:00 the next day if
    /// the transaction came after 22:00. For example, a 10:00 transaction closes at 22:00 the same
    /// day, and a 23:15 transaction closes at 22:00 the next day.
    /// </summary>
    public bool IsVoidBatchTimePassed
    {
      get
      {
        if (HasExistingDorroRixPaymentWithReceipt)
        {
          DateTime voidDueDate = existingPayment.CreditCardReceipt.TransactionDateTime.Date.AddHours(BatchHour);

          // A transaction at exactly 22:00 is not later than the cutoff, so it stays in that day's
          // batch.
          if (existingPayment.CreditCardReceipt.TransactionDateTime > voidDueDate)
          {
            voidDueDate = voidDueDate.AddDays(1);
          }

          // The current time must be strictly later than the cutoff, so the cutoff moment itself
          // still counts as not passed.
          return voidDueDate < GetCurrentTime();
        }

        return true;
      }
    }

    /// <summary>
    /// True when today's date is on or after the receipt's date, ignoring time of day, so a receipt
    /// dated after today is invalid; false when there is no receipt.
    /// </summary>
    public bool IsReceiptValid
    {
      get
      {
        if (HasExistingDorroRixPaymentWithReceipt)
        {
          return GetCurrentTime().Date >= existingPayment.CreditCardReceipt.TransactionDateTime.Date;
        }
        else
        {
          return false;
        }
      }
    }

    public string ExistingDorroRixOrderId
    {
      get
      {
        string orderId = string.Empty;

        if (HasExistingDorroRixPaymentWithReceipt)
        {
          orderId = existingPayment.CreditCardReceipt.OrderId;
        }

        return orderId;
      }
    }

    public string ExistingDorroRixLastFour
    {
      get
      {
        string lastFour = string.Empty;

        if ( HasExistingDorroRixPaymentWithReceipt )
        {
          lastFour = existingPayment.CreditCardReceipt.LastFour;
        }

        return lastFour;
      }
    }

    public bool IsInHistory
    {
      get
      {
        var isInHistory = false;

        if ( HasExistingPayment )
        {
          isInHistory = existingPayment.PaymentRecord.IsInHistory;
        }

        return isInHistory;
      }
    }

    /// <summary>
    /// Returns 0 when there is no existing payment.
    /// </summary>
    public int ExistingPaymentId
    {
      get
      {
        if ( HasExistingPayment )
        {
          return existingPayment.PaymentRecord.PaymentId;
        }
        else
        {
          return 0;
        }
      }
    }

    public DorroRixment ExistingPayment
    {
      get
      {
        return existingPayment;
      }
    }

    /// <summary>
    /// Virtual so a subclass can supply a fixed clock to the time-window checks.
    /// </summary>
    protected virtual DateTime GetCurrentTime()
    {
      return GetTimeClass().GetCurrentTime();
    }

    private ITime GetTimeClass()
    {
      return time ?? (time = new PaymentTime());
    }

    public string CreditCardCardTypeText
    {
      get
      {
        if (HasExistingDorroRixPaymentWithReceipt)
        {
          return CreditCardTypeUtility.GetAbbreviation(existingPayment.CreditCardReceipt.CardType);
        }
        return string.Empty;
      }
    }

    /// <summary>
    /// Once set, the stored value is returned instead of the derived one. The setter takes a plain
    /// bool, so it cannot go back to deriving. HasExistingCareCreditPayment returns this same
    /// value.
    /// </summary>
    public bool IsCareCreditPayment
    {
      get { return hasCareCreditPayment ?? (HasExistingPayment && existingPayment.PaymentRecord.IsCareCredit()); }
      set { hasCareCreditPayment = value; }
    }
  }
}
