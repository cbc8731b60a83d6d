/*
 * Reads, writes and deletes adjustment records and keeps the adjustment audit log in step with
 * each change. Every write method opens its own connection and does its record changes and audit
 * lines on that one connection. If any step fails it rolls back through CloseConnection, prints
 * the error and returns false; otherwise it commits. The explicit IAdjustmentManagerDao members
 * turn IPaymentEntry values into AdjustmentsRecord before calling the internal methods. One cached
 * field holds the CareCredit adjustment type id that is read from the options table.
 */
using CareCredit;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Pelnero.DorroRix.DataAccess;
using Rallato.AccountAPI.AllocateCreditBalances.View;
using Rallato.AccountAPI.Data;
using Rallato.Common;
using Rallato.Common.Finance;
using Rallato.Persist.Common;
using Rallato.Persist.Core;
using Rallato.PORep.Finance;
using Rallato.PORep.Misc;
using Brivino.Pos.Entities;
using IAdjustmentType = Rallato.Common.Finance.IAdjustmentType;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallato.AccountAPI.Payments.Business
{
  internal class AdjustmentDao : BaseTransactionDao, IAdjustmentManagerDao
  {
    /// <summary>
    /// Cache for GetCareCreditAdjustmentType, where -1 means not loaded yet.
    /// </summary>
    private int _careCreditAdjustmentTypeId;

    public AdjustmentDao() => this._careCreditAdjustmentTypeId = -1;

    /// <summary>
    /// Passing false forces a reload. A blank option gives 0, and that 0 is cached because it
    /// differs from -1. For example, "12" gives 12. "abc" throws, but TryParse has already set the
    /// field to 0, so a later cached call returns 0.
    /// </summary>
    public int GetCareCreditAdjustmentType(bool cachedValues)
    {
      if (!cachedValues || this._careCreditAdjustmentTypeId == -1)
      {
        this._careCreditAdjustmentTypeId = 0;
        string valuesFromOptionsTable = CareCreditHelper.GetValuesFromOptionsTable("AdjustmentType");
        if (!string.IsNullOrWhiteSpace(valuesFromOptionsTable) && !int.TryParse(valuesFromOptionsTable, out this._careCreditAdjustmentTypeId))
          throw new InvalidOperationException("CareCredit adjustment type value is of wrong format");
      }
      return this._careCreditAdjustmentTypeId;
    }
    /// <summary>
    /// Each call uses its own connection, which is disposed once the record has loaded.
    /// </summary>
    public IAdjustmentEntry LoadAdjustment(int id)
    {
      AdjustmentsRecord adjustmentsRecord = new AdjustmentsRecord(id);
      using (Connection newConnection = Manager.GetNewConnection())
        ((Rallato.Persist.Persistent) adjustmentsRecord).Load((IConnection) newConnection);
      return (IAdjustmentEntry) adjustmentsRecord;
    }

    /// <summary>
    /// Looks the receipt up by payment id using the adjustment id. It returns null when no receipt
    /// exists or when any exception is caught, and writes the message to the console in that case.
    /// </summary>
    public CreditCardReceipt LoadCreditCardReceipt(int adjustmentId)
    {
      try
      {
        CreditCardReceiptRecord cardReceiptRecord = CreditCardReceiptRecord.LoadFromPaymentId(adjustmentId);
        if ((object) cardReceiptRecord != null)
          return CreditCardReceiptRecordConverter.Convert(cardReceiptRecord);
      }
      catch (Exception ex)
      {
        Console.WriteLine("Error Add split adjustments into the database: " + ex.Message);
      }
      return (CreditCardReceipt) null;
    }

    /// <summary>
    /// Writes one summary audit line, then saves each part, all in one transaction. An empty
    /// sequence makes First throw, and that ends in a rollback and false.
    /// </summary>
    internal bool WriteSplitAdjustments(
      IEnumerable<AdjustmentsRecord> adjustments,
      TransactionAuditLogData<IAdjustmentType> logData)
    {
      Connection connection = Manager.GetNewConnection();
      try
      {
        connection.Open(true);
        // The first record's date is used for the summary line and for every part's date check.
        DateTime date = adjustments.First<AdjustmentsRecord>().Date;
        // The provider argument is null, so the summary line is not tied to any single provider.
        if (!this.WriteAuditLog(this.BuildAuditLine(logData.Amount, date, logData.Data, logData.GuarantorName, (string) null, true), string.Empty, false, (IConnection) connection))
          throw new InvalidOperationException("Cannot write SPLIT audit message.");
        foreach (AdjustmentsRecord adjustment in adjustments)
          this.WriteSplitAdjustmentPart(adjustment, logData, date, (IConnection) connection);
        return true;
      }
      catch (Exception ex)
      {
        // The rollback runs here before the finally block calls CloseConnection again with commit.
        AdjustmentDao.CloseConnection(connection, true);
        Console.WriteLine("Error Add split adjustments into the database: " + ex.Message);
        return false;
      }
      finally
      {
        AdjustmentDao.CloseConnection(connection, false);
      }
    }

    /// <summary>
    /// Needs an open connection with a transaction from the caller, so all parts succeed or fail
    /// together.
    /// </summary>
    internal void WriteSplitAdjustmentPart(
      AdjustmentsRecord adjustment,
      TransactionAuditLogData<IAdjustmentType> logData,
      DateTime adjustmentDate,
      IConnection connection)
    {
      if (connection == null || !connection.IsConnectionOpen() || !connection.IsTransactionOpened())
        throw new ArgumentException("Connection is closed or transaction is not started.", nameof (connection));
      // A nonzero Id means the part already exists, and it is updated without its own audit line.
      if (adjustment.Id != 0)
      {
        if (!((Rallato.Persist.Persistent) adjustment).Update(connection))
          throw new InvalidOperationException("Cannot update existing adjustment record.");
      }
      else
      {
        if (!((Rallato.Persist.Persistent) adjustment).Insert(connection))
          throw new InvalidOperationException("Cannot insert new adjustment record.");
        // New parts get an audit line only when the split date is not today's server date.
        if (!(adjustmentDate.Date != ServerTime.Date.Date))
          return;
        if (!this.WriteAuditLog(this.BuildAuditLine(adjustment.Amount, adjustmentDate, logData.Data, logData.GuarantorName, adjustment.ProviderId, false), AdjustmentDao.ChangedDateAuditLine, true, connection))
          throw new InvalidOperationException("Cannot write INITIAL DATE CHANGED audit message.");
      }
    }

    /// <summary>
    /// Inserts one record. It adds a date-changed audit line only when the record's Date differs
    /// from the server date, and that line is built from logData values, not from the record.
    /// </summary>
    internal bool AddAdjustment(
      AdjustmentsRecord adjustment,
      TransactionAuditLogData<IAdjustmentType> logData)
    {
      Connection connection = Manager.GetNewConnection();
      try
      {
        connection.Open(true);
        if (!((Rallato.Persist.Persistent) adjustment).Insert((IConnection) connection))
          throw new InvalidOperationException("Cannot add new adjustment record.");
        // Short-circuit: when the dates match, no audit line is written and the method returns
        // true.
        if (!(adjustment.Date != ServerTime.Date.Date) || this.WriteAuditLog(this.BuildAuditLine(logData.Amount, logData.Date, logData.Data, logData.GuarantorName, logData.ProviderId, false), AdjustmentDao.ChangedDateAuditLine, true, (IConnection) connection))
          return true;
        throw new InvalidOperationException("Cannot write INITIAL DATE CHANGED audit message.");
      }
      catch (Exception ex)
      {
        AdjustmentDao.CloseConnection(connection, true);
        Console.WriteLine("Error Add an adjustment into the database: " + ex.Message);
        return false;
      }
      finally
      {
        AdjustmentDao.CloseConnection(connection, false);
      }
    }

    /// <summary>
    /// Updates the record and adds a before/after audit pair only when provider, date, type or
    /// amount changed.
    /// </summary>
    internal bool UpdateAdjustment(
      AdjustmentsRecord adjustment,
      TransactionAuditLogData<IAdjustmentType> logData)
    {
      Connection connection = Manager.GetNewConnection();
      try
      {
        connection.Open(true);
        if (!((Rallato.Persist.Persistent) adjustment).Update((IConnection) connection))
          throw new InvalidOperationException("Cannot update existing adjustment record.");
        // Types are compared by Id through null-conditional access, so a null type on both sides
        // counts as unchanged.
        if (logData.ProviderId != logData.InitialProviderId || logData.Date != logData.InitialDate || logData.Data?.Id != logData.InitialData?.Id || logData.Amount != logData.InitialAmount)
        {
          // The first line shows the initial values and the second shows the new ones, with
          // neither line bold.
          string outputLine1 = this.BuildAuditLine(logData.InitialAmount, logData.InitialDate, logData.InitialData, logData.GuarantorName, logData.InitialProviderId, false);
          string outputLine2 = this.BuildAuditLine(logData.Amount, logData.Date, logData.Data, logData.GuarantorName, logData.ProviderId, false);
          if (!this.WriteAuditLog(outputLine1, outputLine2, false, (IConnection) connection))
            throw new InvalidOperationException("Cannot write UPDATE audit message.");
        }
        return true;
      }
      catch (Exception ex)
      {
        AdjustmentDao.CloseConnection(connection, true);
        Console.WriteLine("Error update an adjustment in the database: " + ex.Message);
        return false;
      }
      finally
      {
        AdjustmentDao.CloseConnection(connection, false);
      }
    }

    /// <summary>
    /// Deletes the record and logs its initial values followed by the deleted marker line. Failures
    /// are not printed; the method rolls back and returns false.
    /// </summary>
    internal bool DeleteAdjustment(
      AdjustmentsRecord adjustment,
      TransactionAuditLogData<IAdjustmentType> logData)
    {
      Connection connection = Manager.GetNewConnection();
      try
      {
        connection.Open(true);
        if (!((Rallato.Persist.Persistent) adjustment).Delete((IConnection) connection))
          throw new InvalidOperationException("Cannot delete the adjustment.");
        if (!this.WriteAuditLog(this.BuildAuditLine(logData.InitialAmount, logData.InitialDate, logData.InitialData, logData.GuarantorName, logData.InitialProviderId, false), AdjustmentDao.DeletedAuditLine, true, (IConnection) connection))
          throw new InvalidOperationException("Cannot write DELETE audit message.");
        return true;
      }
      catch
      {
        AdjustmentDao.CloseConnection(connection, true);
        return false;
      }
      finally
      {
        AdjustmentDao.CloseConnection(connection, false);
      }
    }

    /// <summary>
    /// Only launches the offsetting-deletion form for this id and returns true. No record change or
    /// audit line happens here.
    /// </summary>
    internal bool DeleteOffsettingAdjustment(AdjustmentsRecord adjustment, bool isPatientArchived)
    {
      DeleteOffsettingAdjustmentsForm.Launch(adjustment.Id);
      return true;
    }

    public IEnumerable<IAdjustmentType> LoadAdjustmentTypes()
    {
      try
      {
        // Any exception gives an empty sequence instead of propagating.
        return (IEnumerable<IAdjustmentType>) DefAdjustmentRecord.LoadAllAdjustments();
      }
      catch (Exception ex)
      {
        Console.WriteLine("Error load adjustment types for the Adjustment Manager: " + ex.Message);
        return (IEnumerable<IAdjustmentType>) Enumerable.Empty<IAdjustmentType>();
      }
    }

    /// <summary>
    /// Fixes the audit type to the adjustment type for every audit line written by this class.
    /// </summary>
    private bool WriteAuditLog(
      string firstLine,
      string secondLine,
      bool boldSecondLine,
      IConnection connection)
    {
      return this.WriteAuditLog(EAuditType.AuditTypeAdjustment, firstLine, secondLine, boldSecondLine, connection);
    }

    bool IAdjustmentManagerDao.WriteSplitAdjustments(
      IEnumerable<IPaymentEntry> adjustments,
      TransactionAuditLogData<IAdjustmentType> logData)
    {
      // Select is lazy, so each enumeration inside WriteSplitAdjustments converts again. Entries
      // that are not already AdjustmentsRecord produce new copies on every pass.
      return this.WriteSplitAdjustments(adjustments.Select<IPaymentEntry, AdjustmentsRecord>((Func<IPaymentEntry, AdjustmentsRecord>) (a => this.ConvertPaymentEntryToAdjustmentsRecord(a))), logData);
    }

    bool IAdjustmentManagerDao.AddAdjustment(
      IPaymentEntry payment,
      TransactionAuditLogData<IAdjustmentType> logData)
    {
      return this.AddAdjustment(this.ConvertPaymentEntryToAdjustmentsRecord(payment), logData);
    }

    bool IAdjustmentManagerDao.DeleteAdjustment(
      IPaymentEntry payment,
      TransactionAuditLogData<IAdjustmentType> logData,
      bool isPatientArchived)
    {
      AdjustmentsRecord adjustment = this.ConvertPaymentEntryToAdjustmentsRecord(payment);
      // Offsetting adjustments go to the form-based path and ignore logData; all others are
      // deleted and audited here.
      return adjustment.IsOffsetting ? this.DeleteOffsettingAdjustment(adjustment, isPatientArchived) : this.DeleteAdjustment(adjustment, logData);
    }

    bool IAdjustmentManagerDao.UpdateAdjustment(
      IPaymentEntry payment,
      TransactionAuditLogData<IAdjustmentType> logData)
    {
      return this.UpdateAdjustment(this.ConvertPaymentEntryToAdjustmentsRecord(payment), logData);
    }

    private AdjustmentsRecord ConvertPaymentEntryToAdjustmentsRecord(
      IPaymentEntry paymentEntry)
    {
      // An entry that already is an AdjustmentsRecord is reused as is. Otherwise its fields are
      // copied into a new record, and TypeId is narrowed to sbyte for DefinitionId.
      return paymentEntry as AdjustmentsRecord ?? new AdjustmentsRecord()
      {
        Id = paymentEntry.Id,
        GuarantorId = paymentEntry.GuarantorId,
        PatientId = paymentEntry.PatientId,
        LinkedToId = paymentEntry.LinkedToId,
        ClaimId = paymentEntry.ClaimId,
        ProviderId = paymentEntry.ProviderId,
        DefinitionId = (sbyte) paymentEntry.TypeId,
        IsDorroRix = paymentEntry.IsDorroRix,
        IsInHistory = paymentEntry.IsInHistory,
        Date = paymentEntry.Date,
        Amount = paymentEntry.Amount,
        NoteText = paymentEntry.NoteText
      };
    }

    /// <summary>
    /// Does nothing on a closed connection. On an open one it commits or rolls back any open
    /// transaction and then disposes the connection.
    /// </summary>
    private static void CloseConnection(Connection connection, bool rollback)
    {
      if (!connection.IsConnectionOpen())
        return;
      if (connection.IsTransactionOpened())
      {
        if (rollback)
          connection.Rollback();
        else
          connection.Commit();
      }
      connection.Dispose();
    }
  }
}
