/*
 * Reads and writes a carrier's payment table, which is kept in two stores keyed by ADA code:
 * Gues_da2Record rows holding an in-network fee, and InsPaymentMapRecord rows holding fee and
 * allowed amount for either network. Loading merges both into PaymentTableEntry models and keeps
 * each row's modified timestamp. Saving reloads the current rows, then applies deletions, then
 * recoded entries, then per-entry inserts, updates and deletes, throwing DatabaseException when a
 * stored timestamp no longer matches. The first two steps drop the rows they delete from the
 * in-memory lists, so the last step cannot match them. Entries can also be built from a fee
 * schedule.
 */
using Rallato.Common.Data;

using Rallato.Persist.Common;

using Rallato.PORep;
using Rallato.PORep.Insurance;
using Rallato.PORep.Misc.Guestimate;

using Rallato.PORep.Finance;
using InsuranceCoverage.Interfaces;

using InsuranceCoverage.Models;

using System;
using System.Collections.Generic;
using System.Linq;

namespace InsuranceCoverage.Dao
{
  public class PaymentTableDao : IPaymentTableDao
  {
    /// <summary>
    /// Out-of-network tables come only from map rows. Otherwise each Gues row pairs with the first
    /// map row of the same code. For example, Gues codes A and B with map codes B and C give
    /// entries A with fee only, B joined, and C from the map row alone.
    /// </summary>
    public List<PaymentTableEntry> LoadPaymentTableEntries(IConnection conn, int carrierId, bool isOutOfNetwork)
    {
      var entries = new List<PaymentTableEntry>();

      if (isOutOfNetwork)
      {
        LoadPaymentMapRecords(conn, carrierId, isOutOfNetwork).ForEach(item => entries.Add(ConvertPayMapToModel(item)));
      }
      else
      {
        var guesRecords = conn.GetEntities<Gues_da2Record>("SelByInsId", carrierId);
        var payMapRecords = LoadPaymentMapRecords(conn, carrierId, isOutOfNetwork);

        // The loop walks a copy because it removes rows from guesRecords, and removing from the
        // list being enumerated would throw.
        foreach(var rec in guesRecords.ToList())
        {
          if (payMapRecords.Any((x) => x.AdaCode == rec.ADACode))
          {
            var mapRec = payMapRecords.First((x) => x.AdaCode == rec.ADACode);
            entries.Add(JoinGuesPayMapToModel(rec, mapRec));
            guesRecords.Remove(rec);
            // Removing the matched map row leaves only unmatched ones for the final pass, and a
            // second Gues row with a duplicate code then gets a fee-only entry.
            payMapRecords.Remove(mapRec);
          }
          else
          {
            entries.Add(ConvertGuesToModel(rec));
            guesRecords.Remove(rec);
          }
        }

        payMapRecords.ForEach(item => entries.Add(ConvertPayMapToModel(item)));
      }

      return entries;
    }

    /// <summary>
    /// Map rows store only a procedure code id, so each gets its AdaCode from the full procedure
    /// list. An id with no matching procedure makes the .ADACode dereference throw.
    /// </summary>
    private List<InsPaymentMapRecord> LoadPaymentMapRecords(IConnection conn, int carrierId, bool isOutOfNetwork)
    {
      var procCodes = conn.GetEntities<ProcedureCodeRecord>();
      var payRecords = conn.GetEntities<InsPaymentMapRecord>("InsPaymentMapRecord.ByPlanOON", carrierId, isOutOfNetwork);
      payRecords.ForEach(r => r.AdaCode = procCodes.FirstOrDefault(p => p.CodeId == r.AdaCodeId).ADACode);
      return payRecords;
    }

    /// <summary>
    /// Gues rows have no allowed amount, so only the payment timestamp is set.
    /// </summary>
    private PaymentTableEntry ConvertGuesToModel(Gues_da2Record rec)
    {
      var pmtEntry = new PaymentTableEntry
      {
        PaymentModifiedDate = rec.AutoModifiedTime,
        OrgAdaCode = rec.ADACode,
        AdaCode = rec.ADACode,
        Description = String.Empty,
        Fee = rec.Amount,
        IsValid = true
      };
      return pmtEntry;
    }

    private PaymentTableEntry ConvertPayMapToModel(InsPaymentMapRecord rec)
    {
      var pmtEntry = new PaymentTableEntry
      {
        AllowedAmountModifiedDate = rec.AutoModifiedTime,
        OrgAdaCode = rec.AdaCode,
        AdaCode = rec.AdaCode,
        Description = String.Empty,
        Fee = rec.PaymentAmount,
        AllowedAmount = rec.AllowedAmount,
        IsValid = true
      };
      return pmtEntry;
    }

    private PaymentTableEntry JoinGuesPayMapToModel(Gues_da2Record guesRec, InsPaymentMapRecord mapRec)
    {
      var pmtEntry = new PaymentTableEntry
      {
        PaymentModifiedDate = guesRec.AutoModifiedTime,
        AllowedAmountModifiedDate = mapRec.AutoModifiedTime,
        OrgAdaCode = guesRec.ADACode,
        AdaCode = guesRec.ADACode,
        Description = String.Empty,
        Fee = guesRec.Amount,
        AllowedAmount = mapRec.AllowedAmount,
        IsValid = true
      };
      return pmtEntry;
    }

    /// <summary>
    /// The steps must run in this order because each one edits the shared current-row lists read by
    /// the next. Failures surface as DatabaseException, so the method returns true whenever it
    /// returns.
    /// </summary>
    public bool SavePaymentTableEntries(IConnection conn,
      int carrierId,
      List<PaymentTableEntry> entries,
      List<PaymentTableEntry> deleted,
      bool isOutOfNetwork)
    {
      var currentPayRecs = conn.GetEntities<Gues_da2Record>("SelByInsId", carrierId);
      var currentPayMapRecs = LoadPaymentMapRecords(conn, carrierId, isOutOfNetwork);

      // Deal with deletes
      ProcessDeletes(conn, deleted, currentPayRecs, currentPayMapRecs, isOutOfNetwork);

      // Remove recoded records and re-map those records
      RemovedRecodedRecords(conn, entries, currentPayRecs, currentPayMapRecs, isOutOfNetwork);

      AddUpdateRecords(conn, carrierId, entries, currentPayRecs, currentPayMapRecs, isOutOfNetwork);

      return true;
    }

    private void AddUpdateRecords(IConnection conn,
      int carrierId,
      List<PaymentTableEntry> entries,
      List<Gues_da2Record> currentPayRecs,
      List<InsPaymentMapRecord> currentPayMapRecs,
      bool isOutOfNetwork)
    {
      var procs = conn.GetEntities<ProcedureCodeRecord>();
      // Every entry is looked up with First, so an AdaCode missing from the procedure codes throws
      // InvalidOperationException.
      foreach (var entry in entries.OrderBy((e) => e.OrgAdaCode))
      {
        if (!isOutOfNetwork)
        {
          AddUpdatePayRec(conn, carrierId, entry, currentPayRecs);
        }

        var procId = procs.First((p) => p.ADACode == entry.AdaCode).CodeId;
        AddUpdatePaymentMapRec(conn, carrierId, entry, procId, currentPayMapRecs, isOutOfNetwork);
      }
    }

    /// <summary>
    /// A fee inserts or updates the row found under the trimmed original code, and no fee deletes
    /// it. Rows are found by OrgAdaCode but inserted under AdaCode. For example, an entry recoded
    /// from A to B finds nothing under A after the recode step and is inserted as B. New entries
    /// have a null OrgAdaCode, so they also insert.
    /// </summary>
    private void AddUpdatePayRec(IConnection conn,
      int carrierId,
      PaymentTableEntry entry,
      List<Gues_da2Record> currentRecs)
    {
      if (entry.Fee.HasValue)
      {
        // Insert/Update
        var payRec = currentRecs.FirstOrDefault((e) => e.ADACode == entry.OrgAdaCode?.Trim());

        if (payRec == null)
        {
          InsertPaymentRecord(conn, carrierId, entry);
        }
        else
        {
          // The timestamp read at load time must still match; any write made since then changes it
          // and rejects the edit as stale.
          if (payRec.AutoModifiedTime != entry.PaymentModifiedDate)
          {
            throw new DatabaseException("Payment table entry is stale");
          }

          payRec.Amount = entry.Fee.Value;
          if (!payRec.Update(conn))
          {
            throw new DatabaseException("Failed to update payment record");
          }
        }
      }
      else
      {
        // Delete existing
        var payRec = currentRecs.FirstOrDefault((e) => e.ADACode == entry.OrgAdaCode?.Trim());
        if (payRec != null)
        {
          if (!payRec.Delete(conn))
          {
            throw new DatabaseException("Failed to delete stale payment record");
          }
        }
      }
    }

    private void AddUpdatePaymentMapRec(IConnection conn,
      int carrierId,
      PaymentTableEntry entry,
      int procId,
      List<InsPaymentMapRecord> currentRecs,
      bool isOutOfNetwork)
    {
      // In network the fee lives in the Gues row, so a map row is kept only for an allowed amount;
      // out of network either value keeps it. For example, an in-network entry with fee 80 and no
      // allowed amount deletes any existing map row.
      var anyFeeOON = isOutOfNetwork && (entry.Fee.HasValue || entry.AllowedAmount.HasValue);
      if ((!isOutOfNetwork && entry.AllowedAmount.HasValue) || anyFeeOON)
      {
        // Insert/Update
        var payMapRec = currentRecs.FirstOrDefault((e) => e.AdaCode == entry.OrgAdaCode?.Trim());

        if (payMapRec == null)
        {
          InsertPayMapRecord(conn, carrierId, entry, procId, isOutOfNetwork);
        }
        else
        {
          // Unlike the delete paths, this check has no DateTime.MinValue exemption, so an entry
          // loaded without a map row fails here if a map row has since appeared.
          if (payMapRec.AutoModifiedTime != entry.AllowedAmountModifiedDate)
          {
            throw new DatabaseException("Payment table entry is stale");
          }

          payMapRec.PaymentAmount = entry.Fee;
          payMapRec.AllowedAmount = entry.AllowedAmount;
          if (!payMapRec.Update(conn))
          {
            throw new DatabaseException("Failed to update payment record");
          }
        }
      }
      else
      {
        // Delete existing
        var payMapRec = currentRecs.FirstOrDefault((e) => e.AdaCode == entry.OrgAdaCode?.Trim());
        if (payMapRec != null)
        {
          if (!payMapRec.Delete(conn))
          {
            throw new DatabaseException("Failed to delete stale payment record");
          }
        }
      }
    }

    /// <summary>
    /// Handles entries whose AdaCode differs from a non-blank OrgAdaCode by deleting the rows
    /// stored under the old code. The new code is written later by AddUpdateRecords. The comparison
    /// is untrimmed, while the lookups trim OrgAdaCode.
    /// </summary>
    private static void RemovedRecodedRecords(IConnection conn, List<PaymentTableEntry> entries,
      List<Gues_da2Record> currentPayRecs,
      List<InsPaymentMapRecord> currentPayMapRecs,
      bool isOutOfNetwork)
    {
      foreach (var entry in entries.Where(e => !String.IsNullOrWhiteSpace(e.OrgAdaCode) && e.AdaCode != e.OrgAdaCode))
      {
        var payRec = currentPayRecs.FirstOrDefault((e) => e.ADACode == entry.OrgAdaCode?.Trim());

        if (payRec != null && !isOutOfNetwork)
        {
          // DateTime.MinValue means the entry never had a Gues timestamp, so the stale check is
          // skipped.
          if (entry.PaymentModifiedDate != DateTime.MinValue && payRec.AutoModifiedTime != entry.PaymentModifiedDate)
          {
            throw new DatabaseException("Payment table entry is stale");
          }

          if (!payRec.Delete(conn))
          {
            throw new DatabaseException("Failed to delete payment record");
          }

          // Dropping the deleted row keeps AddUpdatePayRec from finding and updating it.
          currentPayRecs.Remove(payRec);
        }

        var payMapRec = currentPayMapRecs.FirstOrDefault((e) => e.AdaCode == entry.OrgAdaCode?.Trim());

        if (payMapRec != null)
        {
          // DateTime.MinValue in AllowedAmountModifiedDate means no map-row timestamp was loaded
          // for this entry, so the stale check is skipped.
          if (entry.AllowedAmountModifiedDate != DateTime.MinValue && payMapRec.AutoModifiedTime != entry.AllowedAmountModifiedDate)
          {
            throw new DatabaseException("Payment table entry is stale");
          }

          if (!payMapRec.Delete(conn))
          {
            throw new DatabaseException("Failed to delete payment record");
          }

          currentPayMapRecs.Remove(payMapRec);
        }
      }
    }

    /// <summary>
    /// Deleted entries are matched on their current AdaCode, untrimmed, rather than OrgAdaCode. Out
    /// of network the Gues rows are left in place and only map rows are removed.
    /// </summary>
    private void ProcessDeletes(IConnection conn,
      List<PaymentTableEntry> deleted,
      List<Gues_da2Record> currentPayRecs,
      List<InsPaymentMapRecord> currentMapRecs,
      bool isOutOfNetwork)
    {
      foreach (var del in deleted)
      {
        var payRec = currentPayRecs.FirstOrDefault((d) => d.ADACode == del.AdaCode);
        if (payRec != null && !isOutOfNetwork)
        {
          if (del.PaymentModifiedDate != DateTime.MinValue && payRec.AutoModifiedTime != del.PaymentModifiedDate)
          {
            throw new DatabaseException("Payment table entry is stale");
          }

          if (!payRec.Delete(conn))
          {
            throw new DatabaseException("Failed to delete payment record");
          }

          currentPayRecs.Remove(payRec);
        }

        var payMapRec = currentMapRecs.FirstOrDefault((d) => d.AdaCode == del.AdaCode);
        if (payMapRec != null)
        {
          if (del.AllowedAmountModifiedDate != DateTime.MinValue && payMapRec.AutoModifiedTime != del.AllowedAmountModifiedDate)
          {
            throw new DatabaseException("Payment Table entry is stale");
          }

          if (!payMapRec.Delete(conn))
          {
            throw new DatabaseException("Failed to delete payment record");
          }

          currentMapRecs.Remove(payMapRec);
        }
      }
    }

    /// <summary>
    /// Only called when Fee has a value, so GetValueOrDefault never supplies zero here.
    /// </summary>
    private void InsertPaymentRecord(IConnection conn, int carrierId, PaymentTableEntry entry)
    {
      var insRec = new Gues_da2Record
      {
        ADACode = entry.AdaCode,
        InsId = carrierId,
        Amount = entry.Fee.GetValueOrDefault()
      };

      if (!insRec.Insert(conn))
      {
        throw new DatabaseException("Failed to insert payment record");
      }
    }

    private void InsertPayMapRecord(IConnection conn, int carrierId,
      PaymentTableEntry entry,
      int procCodeId,
      bool isOutOfNetwork)
    {
      // A null fee or allowed amount is stored as null; only the map row keeps the network flag.
      var insRec = new InsPaymentMapRecord
      {
        AdaCodeId = procCodeId,
        Planid = carrierId,
        PaymentAmount = entry.Fee,
        AllowedAmount = entry.AllowedAmount,
        IsOutOfNetwork = isOutOfNetwork
      };

      if (!insRec.Insert(conn))
      {
        throw new DatabaseException("Failed to insert payment record");
      }
    }

    /// <summary>
    /// Builds new entries for every regular, non-multi-code procedure from a fee schedule. No
    /// schedule row gives fee 0 and allowed 0. UseOfficeFee leaves both null. A coverage row whose
    /// code range contains the code sets the fee to a percentage of the amount with no allowed
    /// amount; otherwise both equal the amount. OrgAdaCode is null, so saving inserts them.
    /// </summary>
    public List<PaymentTableEntry> MakePaymentTableEntriesFromFeeSchedule(IConnection con, int feeScheduleId, int applyCoverageForCarrierId)
    {
      List<PaymentTableEntry> returnValue = new List<PaymentTableEntry>();
      List<ProcedureCodeRecord> procCodes = con.GetEntities<ProcedureCodeRecord>().Where<ProcedureCodeRecord>(proc => proc.Condition == ProcedureCodeRecord.ProcCondition.Regular &&
                                                                                                                 !proc.MultiCodeEnabled).ToList();
      List<InsTab2Record> tableRecords = con.GetEntities<InsTab2Record>("SelectByInsTab2Id", applyCoverageForCarrierId);
      List<FeeschedRecord> feeScheduleRecords = con.GetEntities<FeeschedRecord>("SelBySchedId", (short) feeScheduleId);

      foreach (ProcedureCodeRecord proc in procCodes)
      {
        FeeschedRecord feeRec = feeScheduleRecords.FirstOrDefault(fee => fee.ProcCodeId == proc.CodeId);
        if(feeRec == null)
        {
          MakePaymentEntry(returnValue, 0M, 0M, proc);
        }
        else
        {
          if (feeRec.UseOfficeFee)
          {
            MakePaymentEntry(returnValue, null, null, proc);
          }
          else
          {
            InsTab2Record matchingInsTab2 = null;
            if (tableRecords != null)
            {
              // The range test is inclusive and case-insensitive by string order, and the first
              // coverage row that matches wins.
              matchingInsTab2 = tableRecords.FirstOrDefault(e => String.Compare(proc.ADACode, e.BegProc, StringComparison.InvariantCultureIgnoreCase) >= 0 && String.Compare(proc.ADACode, e.EndProc, StringComparison.InvariantCultureIgnoreCase) <= 0);
            }
            if (matchingInsTab2 != null)
            {
              // For example, an amount of 120 with PercentPay 80 gives 120 × 0.80 = 96.
              decimal payAmount = feeRec.Amount * ((decimal) matchingInsTab2.PercentPay / 100M);
              MakePaymentEntry(returnValue, payAmount, null, proc);
            }
            else
            {
              MakePaymentEntry(returnValue, feeRec.Amount, feeRec.Amount, proc);
            }
          }
        }
      }

      // Entries are sorted by code because the procedure list is walked in its stored order.
      return returnValue.OrderBy(entry => entry.AdaCode).ToList();
    }

    /// <summary>
    /// Unlike loaded entries, these carry the procedure's description and no timestamps.
    /// </summary>
    private static void MakePaymentEntry(List<PaymentTableEntry> returnValue, Decimal? fee, Decimal? allowedAmount, ProcedureCodeRecord proc)
    {
      returnValue.Add(new PaymentTableEntry
      {
        OrgAdaCode = null,
        AdaCode = proc.ADACode,
        Fee = fee,
        AllowedAmount = allowedAmount,
        Description = proc.Description,
        IsValid = true
      });
    }
  }
}
