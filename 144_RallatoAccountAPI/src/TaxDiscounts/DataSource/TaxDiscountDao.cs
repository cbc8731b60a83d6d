/*
 * Reads and writes the database data behind tax and discount calculations: fee schedules,
 * tax/discount definitions, chart procedures and adjustments. Fee schedules and definitions are
 * cached per instance, so one DAO shared across calls saves lookups. The procedure loaders are
 * lazy iterators that keep their connection open until enumeration ends. Each Save opens its own
 * connection and transaction, commits on success, rolls back and writes to the console on failure,
 * and reports the outcome as a bool instead of throwing. The protected virtual builders and
 * writers let subclasses change how records and audit lines are made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.AccountAPI.Data;
using Rallato.AccountAPI.TaxDiscounts.Business;
using Rallato.Common.Claims;
using Rallato.Common.Finance;
using Rallato.Common.Progress;
using Rallato.POAssist;
using Rallato.POAssist.Account;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.TaxDiscount;
using Rallato.Persist.Core;
using Rallato.PORep.Finance;
using Rallato.PORep.Progress;

namespace Rallato.AccountAPI.TaxDiscounts.DataSource
{
    internal class TaxDiscountDao : BaseTransactionDao, ITaxDiscountDao
    {
        /// <summary>
        /// Null until the first load; LoadTaxDiscountTypes fills it and returns it again on later
        /// cached calls.
        /// </summary>
        private IEnumerable<ITaxDiscountDefinition> _taxDiscountTypes;
        /// <summary>
        /// Grows with each fee schedule found in the database; lookups scan it linearly by type and
        /// procedure code.
        /// </summary>
        private List<ITaxDiscountFeeSchedule> _feeScheduleCache;

        public TaxDiscountDao()
        {
            _feeScheduleCache = new List<ITaxDiscountFeeSchedule>();
        }

        /// <summary>
        /// Returns the cached schedule for the (procedureCode, feeType) pair, or loads the first
        /// matching record and caches it; returns null when no record exists.
        /// </summary>
        public ITaxDiscountFeeSchedule LoadFeeSchedule(int procedureCode, int feeType)
        {
            var feeSchedule = _feeScheduleCache.FirstOrDefault(f => 
                f.FeeScheduleType == feeType && 
                f.ProcedureCode == procedureCode);
            
            if (feeSchedule == null)
            {
                var feeScheduleRecord = FeeschedRecord
                    .LoadByCodeIdAndSchedId(procedureCode, feeType)
                    .FirstOrDefault();

                // Only found records are cached, so a pair with no record is queried again on
                // every call.
                if (feeScheduleRecord != null)
                {
                    feeSchedule = TaxDiscountFeeSchedule.FromFeeSceduleRecord(feeScheduleRecord);
                    _feeScheduleCache.Add(feeSchedule);
                }
            }

            return feeSchedule;
        }

        /// <summary>
        /// Passing false forces a reload even when values are cached; true reuses the last
        /// successful load.
        /// </summary>
        public IEnumerable<ITaxDiscountDefinition> LoadTaxDiscountTypes(bool cachedValues)
        {
            try
            {
                // The assignment happens only after LoadAll returns, so a failed reload leaves the
                // earlier cached definitions in place.
                if (_taxDiscountTypes == null || (cachedValues == false))
                {
                    _taxDiscountTypes = TaxDiscountDefinition.LoadAll();
                }
                return _taxDiscountTypes;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error load Tax / Discount definitions from the database: " + ex.Message);
                // Callers get an empty list instead of an exception, so a failed load shows up as
                // no definitions.
                return Enumerable.Empty<ITaxDiscountDefinition>();
            }
        }

        /// <summary>
        /// Lazy iterator: nothing is read until enumeration starts, and the connection stays open
        /// until enumeration finishes or the enumerator is disposed.
        /// </summary>
        public IEnumerable<ITaxDiscountProcedure> LoadProcedures(IEnumerable<int> proceduresIDs)
        {
            using (var connection = Manager.GetNewConnection())
            {
                foreach (var proceduresID in proceduresIDs)
                {
                    var procedure = new ProcedureRecord(connection, proceduresID);
                    
                    var acceptableStatuses = new[]
                    {
                        EChartStatus.Completed,
                        EChartStatus.TreatmentPlanB,
                        EChartStatus.TreatmentPlanC,
                        EChartStatus.TreatmentPlanA,
                    };

                    // Procedures in any other chart status are skipped silently, so the result can
                    // hold fewer items than the IDs passed in.
                    if (acceptableStatuses.Contains(procedure.ChartStatus))
                    {
                        yield return TaxDiscountProcedure.FromProcedure(procedure, this);
                    }
                }
            }
        }

        /// <summary>
        /// Also lazy: the family query for the guarantor and date runs on first enumeration, and
        /// the connection closes when enumeration ends.
        /// </summary>
        public IEnumerable<ITaxDiscountProcedure> LoadProcedures(int guarantorId, DateTime procedureDate)
        {
            using (var connection = Manager.GetNewConnection())
            {
                var proceduresList = ProcedureRecord.LoadComletedAndTxPlannedForFamilyOnDate(connection, guarantorId, procedureDate);
                
                foreach (var procedureRecord in proceduresList)
                {
                    yield return TaxDiscountProcedure.FromProcedure(procedureRecord, this);
                }
            }
        }

        /// <summary>
        /// Inserts the procedure in its own transaction; returns true only when DbAdd reports
        /// Success or SuccessTransactionDisabled, otherwise rolls back and returns false.
        /// </summary>
        public virtual bool Save(ITaxDiscountProcedure procedure)
        {
            var connection = Manager.GetNewConnection();
            try
            {
                // Both objects are built before the connection opens, so a failure here reaches
                // the catch with no transaction to roll back.
                var procedureContainer = BuildProcedureContainerFor(procedure);
                var patient = GetPatientForProcedure(procedure);

                connection.Open();
                connection.BeginTransaction();

                // DbAdd is given the provider id from the procedure; the final false argument is
                // passed as is.
                var result = procedureContainer.DbAdd(connection, patient, procedure.Provider.ProviderId, false).Result;
                if (result == EDBResult.Success || result == EDBResult.SuccessTransactionDisabled)
                {
                    connection.Commit();
                    return true;
                }

                // Any other EDBResult is treated as failure: the insert is undone and control
                // falls through to return false.
                connection.Rollback();
            }
            catch (Exception ex)
            {
                // The transaction may not be open yet if Open or BeginTransaction itself failed,
                // so rollback is attempted only when it is.
                if (connection.IsTransactionOpened())
                {
                    connection.Rollback();
                }
                Console.WriteLine("Error save Tax / Discount procedure: " + ex.Message);
            }
            finally
            {
                connection.Dispose();
            }

            return false;
        }

        /// <summary>
        /// Inserts the adjustment and, when needed, its audit log in one transaction, so either
        /// both are stored or neither; returns false on any failure.
        /// </summary>
        public bool Save(ITaxDiscountAdjustment adjustment)
        {
            var connection = Manager.GetNewConnection();
            try
            {
                connection.Open();
                connection.BeginTransaction();

                if (BuildAdjustmentRecord(adjustment).Insert(connection))
                {
                    // Only back- or forward-dated adjustments are audited: one dated yesterday,
                    // compared by day against server time, gets a log line; one dated today does
                    // not.
                    if (adjustment.Date.Date != GetServerDateTime().Date)
                    {
                        WriteAdjustmentAuditLog(adjustment, connection);
                    }
                }
                else
                {
                    // Throwing sends a failed insert through the same catch path, which rolls back
                    // and returns false.
                    throw new InvalidOperationException("Error write Adjustment record.");
                }

                connection.Commit();

                return true;
            }
            catch (Exception ex)
            {
                if (connection.IsTransactionOpened())
                {
                    connection.Rollback();
                }
                Console.WriteLine("Error save Tax / Discount adjustment: " + ex.Message);
            }
            finally
            {
                connection.Dispose();
            }

            return false;
        }

        /// <summary>
        /// Writes an adjustment-type audit entry on the caller's connection, so it joins the
        /// caller's open transaction.
        /// </summary>
        protected virtual void WriteAdjustmentAuditLog(ITaxDiscountAdjustment adjustment, Rallato.Persist.Common.IConnection connection)
        {
            // The anonymous object only groups the values in the order BuildAuditLine takes them.
            var auditRecord = new 
            {
                AdjType = adjustment.Type,
                Guarantor = adjustment.Guarantor.Name_LFM,
                PracticeId = adjustment.Provider.ProviderId,
                CreditAmount = adjustment.Amount,
                SplitDate = adjustment.Date,
            };

            var auditLine = BuildAuditLine(
                auditRecord.CreditAmount, 
                auditRecord.SplitDate, 
                auditRecord.AdjType, 
                auditRecord.Guarantor, 
                auditRecord.PracticeId, 
                isSplit: false);

            // ChangedDateAuditLine from BaseTransactionDao supplies the second audit line, which
            // is written bold.
            WriteAuditLog(Rallato.Common.EAuditType.AuditTypeAdjustment, auditLine, ChangedDateAuditLine, boldSecondLine: true, connection);
        }

        /// <summary>
        /// Adds the transaction's amount to the provider's totals record, using TotalsRecord to
        /// pick the transaction type and whether the amount counts toward a payment agreement.
        /// </summary>
        protected virtual void UpdateTotals(IFinanceData financeData, Rallato.Persist.Common.IConnection connection)
        {
            var acctAmountForTotalPayAgree = TotalsRecord.ShouldAmountApplyToPayAgreement(financeData);
            var ftransType = TotalsRecord.TotalTransType(financeData);

            // A false return becomes an exception so the caller's transaction can roll back.
            if (!TotalsRecord.Total_Update(connection, (short)0, (short)0, (short)0, financeData.ProviderId,
                ftransType, financeData.Amount, acctAmountForTotalPayAgree))
            {
                throw new InvalidOperationException("Totals record update error.");
            }
        }

        /// <summary>
        /// Applies the transaction amount to the guarantor's aging and totals; throws so the
        /// caller's transaction rolls back on failure.
        /// </summary>
        protected virtual void UpdateAging(IFinanceData financeData, Rallato.Persist.Common.IConnection connection)
        {
            var agingRecord = new AgingRecord(financeData.GuarantorId, connection);

            // A loaded record with GuarantorId 0 is treated as not found, and the short-circuit
            // then skips ApplyTransactionAmountToAgingAndTotals.
            if (agingRecord.GuarantorId == 0 || !AgingRecord.ApplyTransactionAmountToAgingAndTotals(financeData, false, connection))
            {
                throw new InvalidOperationException("Aging record update error.");
            }
        }

        /// <summary>
        /// Stores the note text under the procedure's id as NoteId, so a note is tied to its
        /// procedure; throws if the insert fails.
        /// </summary>
        protected virtual void WriteProcedureNote(string noteText, int procedureId, Rallato.Persist.Common.IConnection connection)
        {
            var progressNote = new ProcedureRecord.ProgressNoteRecord()
            {
                NoteId = procedureId,
                Text = noteText,
            };
            if (!progressNote.Insert(connection))
            {
                throw new InvalidOperationException("Note record update error");
            }
        }

        /// <summary>
        /// Writes a completed-work audit entry for the procedure with its amount, service date,
        /// code, description, guarantor name and provider.
        /// </summary>
        protected virtual void WriteProcedureAuditLog(ITaxDiscountProcedure procedure, Rallato.Persist.Common.IConnection connection)
        {
            var amount = procedure.Amount;
            var serviceDate = procedure.Date;
            var code = procedure.Code;
            var description = procedure.Description;
            var guarantorName = procedure.Guarantor.Name_LFM;
            var practiceId = procedure.Provider.ProviderId;

            var auditLine = BuildAuditLine(
                amount, 
                serviceDate,
                code, 
                description, 
                "C", 
                guarantorName, 
                practiceId, 
                isSplit: false);

            WriteAuditLog(Rallato.Common.EAuditType.AuditTypeCompletedWork, auditLine, ChangedDateAuditLine, boldSecondLine: true, connection);
        }

        /// <summary>
        /// Maps the adjustment onto a new AdjustmentsRecord; CreateDate comes from server time, not
        /// from the adjustment, and a null LinkedTo is stored as 0.
        /// </summary>
        protected virtual AdjustmentsRecord BuildAdjustmentRecord(ITaxDiscountAdjustment adjustment)
        {
            return new AdjustmentsRecord
            {
                Date = adjustment.Date,
                CreateDate = ServerTime.Date,
                Amount = adjustment.Amount,
                ProviderId = adjustment.Provider.ProviderId,
                PatientId = adjustment.Patient.PatientId,
                LinkedToId = adjustment.LinkedTo == null ? 0 : adjustment.LinkedTo.PatientId,
                GuarantorId = adjustment.Guarantor.PatientId,
                TypeId = (short)adjustment.Type.Id,
                NoteText = adjustment.NoteText,
            };
        }

        /// <summary>
        /// Reuses the procedure's patient when it already is a Patient, otherwise builds a new
        /// Patient from its PatientId.
        /// </summary>
        private Patient GetPatientForProcedure(ITaxDiscountProcedure procedure)
        {
            return procedure.Patient as Patient ?? new Patient(procedure.Patient.PatientId);
        }

        /// <summary>
        /// Wraps the record for DbAdd with the primary dental claim type.
        /// </summary>
        private ProcedureContainer BuildProcedureContainerFor(ITaxDiscountProcedure procedure)
        {
            return new ProcedureContainer(BuildProcedureRecord(procedure), EClaimInsType.PrimaryDentalClaim);
        }

        /// <summary>
        /// Maps the procedure onto a new ProcedureRecord, keeping its chart status, so a planned
        /// procedure is saved as planned.
        /// </summary>
        protected virtual ProcedureRecord BuildProcedureRecord(ITaxDiscountProcedure procedure)
        {
            return new ProcedureRecord
            {
                Date = procedure.Date,
                CreateDate = ServerTime.Date,
                Amount = procedure.Amount,
                ProviderId = procedure.Provider.ProviderId,
                PatientId = procedure.Patient.PatientId,
                GuarantorId = procedure.Guarantor.PatientId,
                ChartStatus = procedure.ChartStatus,
                ProcCodeId = procedure.CodeId,
                DonotBillIns = procedure.DoNotBillining,
            };
        }
    }
}
