/*
 * Calculates a tax or discount from a guarantor's procedures and posts the results either as new
 * procedures or as adjustments. CalculateOnDate loads the procedures for one date through the
 * data-access object and passes them to CalculateFor. CalculateFor stores them in Procedures
 * without the treatment-planned ones and calls Calculate, which sums their amounts into groups by
 * patient and/or provider and turns each group into an entry in Entries. Apply validates the
 * settings and saves each entry, so Definition, AllocationType, ProviderSplitType, Date and the
 * ids must be set and Calculate must have run before Apply. The internal classes carry the built
 * adjustments, the procedures and the group totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.AccountAPI.TaxDiscounts;
using Rallato.Common.Finance;
using Rallato.PORep;
using Rallato.PORep.Finance;
using Rallato.PORep.Misc;
using Rallato.PORep.Progress;
using Rallato.POAssist;

using Rallato.POAssist.Account;
using Rallato.AccountAPI.TaxDiscounts.DataSource;
using Rallato.AccountAPI.Payments;
using Rallato.Common.Progress;
using Rallato.Common;

namespace Rallato.AccountAPI.TaxDiscounts.Business
{
    public class TaxDiscount : ITaxDiscount
    {
        /// <summary>
        /// Data access for loading procedures, providers and fee schedules and for saving results;
        /// the one-argument constructor creates a TaxDiscountDao.
        /// </summary>
        protected readonly ITaxDiscountDao _taxDiscountDao;

        public TaxDiscount(Rallato.POAssist.Account.ITransactionPatient guarantor)
            : this(guarantor, new TaxDiscountDao())
        {
        }

        public TaxDiscount(Rallato.POAssist.Account.ITransactionPatient guarantor, ITaxDiscountDao taxDiscountDao)
        {
            _taxDiscountDao = taxDiscountDao;
            Guarantor = guarantor;
            // Both lists are created once here and later cleared and refilled in place, so a
            // reference a caller holds sees each recalculation.
            Procedures = new List<ITaxDiscountProcedure>();
            Entries = new List<ITaxDiscountEntry>();
        }

        public Rallato.POAssist.Account.ITransactionPatient Guarantor { get; private set; }

        public DateTime Date { get; set; }
        public string ProviderId { get; set; }
        public int PatientId { get; set; }
        public string Note { get; set; }

        public ITaxDiscountDefinition Definition { get; set; }
        public EPaymentAllocationType AllocationType { get; set; }
        public TaxDiscountProviderSplitType ProviderSplitType { get; set; }

        public List<ITaxDiscountProcedure> Procedures { get; }
        public List<ITaxDiscountEntry> Entries { get; }

        public virtual void CalculateOnDate(DateTime procedureDate)
        {
            // For a specific-patient allocation only procedures of PatientId are kept; otherwise
            // every procedure loaded for the guarantor on that date is kept.
            bool filterByPatient = PaymentExtensionHelper.IsSpecificPatientAllocation(AllocationType);

            var procedures = new List<ITaxDiscountProcedure>();
            procedures.AddRange(_taxDiscountDao.LoadProcedures(Guarantor.PatientId, procedureDate)
                .Where(p => !filterByPatient || p.Patient.PatientId == PatientId));

            CalculateFor(procedures);
        }

        public virtual void CalculateFor(IEnumerable<ITaxDiscountProcedure> procedures)
        {
            if (procedures == null)
                throw new ArgumentNullException("procedures");

            // Replaces the previous set, and treatment-planned procedures are never totalled.
            Procedures.Clear();
            Procedures.AddRange(procedures.Where(p => !p.IsTreatmentPlanned));

            Calculate();
        }

        public void Calculate()
        {
            Entries.Clear();

            // A ProviderSplitType of 0 is handled like a split allocation. Grouping is by patient
            // only for ByAccount and by provider only for SplitByProvider. Example: patient 1 at
            // 100 and patient 2 at 50 with ByAccount give two totals, 100 and 50, while any other
            // allocation merges them into one total of 150.
            if (PaymentExtensionHelper.IsSplitType(AllocationType) || ProviderSplitType == 0)
            {
                bool splitByProvider = ProviderSplitType == TaxDiscountProviderSplitType.SplitByProvider;
                bool splitByPatient = AllocationType == EPaymentAllocationType.ByAccount;

                Entries.AddRange(BuildEntries(CalculateTotals(!splitByPatient, !splitByProvider)));
            }
            else
            {
                // With no split allocation and a non-zero provider split, all procedures collapse
                // into a single total.
                Entries.AddRange(BuildEntries(CalculateTotals(true, true)));
            }
        }

        public void Apply()
        {
            // Validation runs before any save, so invalid settings save nothing. Entries come from
            // the last Calculate and are not recalculated here.
            Validate();

            foreach (ITaxDiscountEntry entry in Entries)
            {
                // TaxCharge and DiscountCharge definitions post a completed procedure; every other
                // type posts an adjustment.
                if (Definition.Type == TaxDiscountType.TaxCharge || Definition.Type == TaxDiscountType.DiscountCharge)
                {
                    ITaxDiscountProcedure procedure = BuildTaxDiscountProcedure(entry);
                    _taxDiscountDao.Save(procedure);
                }
                else
                {
                    ITaxDiscountAdjustment adjustment = BuildTaxDiscountAdjustment(entry);
                    _taxDiscountDao.Save(adjustment);
                }
            }
        }

        /// <summary>
        /// Applies the definition's percentage to a group amount. Percent 7.5 on 200 gives 15.000,
        /// and with IsRounded an amount of 12.5 becomes 13, because midpoints round away from zero.
        /// </summary>
        protected virtual ITaxDiscountEntry BuildTaxDiscountEntry(int patientId, string providerId, decimal amount)
        {
            if (Definition == null)
                throw new InvalidOperationException("Definition can not be null.");

            var entry = new TaxDiscountEntry();
            entry.Amount = Definition.Percent / 100m * amount;

            if (Definition.IsRounded)
                entry.Amount = Math.Round(entry.Amount, MidpointRounding.AwayFromZero);

            // Patient or provider is null when the id is not found among the guarantor's family or
            // the providers returned by LoadProviders(true).
            entry.Patient = Guarantor.FamilyList.FirstOrDefault(p => p.PatientId == patientId);
            entry.Provider = _taxDiscountDao.LoadProviders(true).FirstOrDefault(p => p.ProviderId == providerId);
            entry.Guarantor = Guarantor;

            return entry;
        }

        protected virtual ITaxDiscountProcedure BuildTaxDiscountProcedure(ITaxDiscountEntry entry)
        {
            ProcedureCodeRecord procedureCode = Definition.GetProcedureCodeObject();

            // The patient falls back to the guarantor when the entry has no family member; code,
            // description and the do-not-bill flag come from the definition's procedure code.
            return new TaxDiscountProcedure
            {
                Amount = entry.Amount,
                Date = Date,
                Patient = entry.Patient ?? entry.Guarantor,
                Guarantor = entry.Guarantor,
                Provider = entry.Provider,
                NoteText = Note,
                DoNotBillining = procedureCode.DoNotBill,
                CodeId = procedureCode.CodeId,
                Code = procedureCode.ADACode,
                Description = procedureCode.Description,
                ChartStatus = EChartStatus.Completed
            };
        }

        protected virtual ITaxDiscountAdjustment BuildTaxDiscountAdjustment(ITaxDiscountEntry entry)
        {
            DefAdjustmentRecord adjustmentDefinition = Definition.GetAdjustmentDefinitionObject();

            // The definition sets the sign, not the entry: 12 or -12 becomes 12 for a charge type
            // and -12 for any other type.
            decimal amount = Math.Abs(entry.Amount);
            if (!Definition.IsChargeType)
                amount *= -1m;

            // The adjustment is posted on the guarantor and linked to the entry's patient.
            return new TaxDiscountAdjustment
            {
                Amount = amount,
                Date = Date,
                LinkedTo = entry.Patient,
                Patient = entry.Guarantor,
                Guarantor = entry.Guarantor,
                Provider = entry.Provider,
                NoteText = Note,
                Description = adjustmentDefinition.Description,
                Type = AdjustmentTypeConverter.Convert(adjustmentDefinition)
            };
        }

        /// <summary>
        /// Ids are taken from each total only when that split is on; otherwise the PatientId or
        /// ProviderId property is used, so a merged total is posted to the chosen patient or
        /// provider.
        /// </summary>
        private IEnumerable<ITaxDiscountEntry> BuildEntries(IEnumerable<TaxDiscountTotaledItem> totals)
        {
            if (Definition == null)
                return Enumerable.Empty<ITaxDiscountEntry>();

            var entries = new List<ITaxDiscountEntry>();

            bool splitByProvider = ProviderSplitType == TaxDiscountProviderSplitType.SplitByProvider;
            bool splitByPatient = AllocationType == EPaymentAllocationType.ByAccount;

            foreach (TaxDiscountTotaledItem total in totals)
            {
                int patientId = splitByPatient ? total.PatientId : PatientId;
                string providerId = splitByProvider ? total.ProviderId : ProviderId;

                entries.Add(BuildTaxDiscountEntry(patientId, providerId, total.Amount));
            }

            return entries;
        }

        /// <summary>
        /// Finds each procedure's group by a linear search over the totals built so far, and a
        /// dimension being ignored matches any total. A new group takes the ids of its first
        /// procedure; these matter only for a dimension that is split.
        /// </summary>
        private IEnumerable<TaxDiscountTotaledItem> CalculateTotals(bool ignorePatient, bool ignoreProvider)
        {
            if (Definition == null)
                return Enumerable.Empty<TaxDiscountTotaledItem>();

            var totals = new List<TaxDiscountTotaledItem>();

            foreach (ITaxDiscountProcedure procedure in Procedures)
            {
                TaxDiscountTotaledItem total = totals.FirstOrDefault(t =>
                    (ignorePatient || t.PatientId == procedure.Patient.PatientId) &&
                    (ignoreProvider || t.ProviderId == procedure.Provider.ProviderId));

                if (total == null)
                {
                    total = new TaxDiscountTotaledItem
                    {
                        PatientId = procedure.Patient.PatientId,
                        ProviderId = procedure.Provider.ProviderId
                    };
                    totals.Add(total);
                }

                decimal amount = procedure.Amount;
                // A positive scheduled fee for the procedure code replaces the procedure amount; a
                // missing or zero fee keeps the procedure's own amount.
                if (Definition.UseFeeSchedule)
                {
                    ITaxDiscountFeeSchedule feeSchedule = _taxDiscountDao.LoadFeeSchedule(procedure.CodeId, Definition.FeeScheduleType);
                    if (feeSchedule != null && feeSchedule.Amount > 0m)
                        amount = feeSchedule.Amount;
                }

                total.Amount += amount;
            }

            return totals;
        }

        private void Validate()
        {
            if (Definition == null)
                throw new InvalidOperationException("Tax/Discount Definition is not set.");

            if (AllocationType == EPaymentAllocationType.Undefined)
                throw new InvalidOperationException("Allocation Type is undefined.");

            // Split allocations are allowed only for non-charge definitions, and patient and
            // provider ids are checked only for allocations that do not split.
            if (PaymentExtensionHelper.IsSplitType(AllocationType))
            {
                if (Definition.IsChargeType)
                    throw new InvalidOperationException("Split logic can be applied only to Tax/Discount of type Credit Adjustment.");
            }
            else
            {
                ValidatePatientId();
                ValidateProviderId();
            }

            ValidateDate(Date);
        }

        private void ValidateProviderId()
        {
            // Only ApplyToSpecificProvider needs ProviderId, which must be non-blank and be among
            // the providers returned by LoadProviders(true).
            if (ProviderSplitType == TaxDiscountProviderSplitType.ApplyToSpecificProvider)
            {
                if (string.IsNullOrWhiteSpace(ProviderId) || !_taxDiscountDao.LoadProviders(true).Any(p => p.ProviderId == ProviderId))
                    throw new InvalidOperationException("Provider Id is not valid.");
            }
        }

        private void ValidatePatientId()
        {
            // Only DoNotSplit_AttachToSpecificPatient needs PatientId, which must be non-zero and
            // belong to the guarantor's family list.
            if (AllocationType == EPaymentAllocationType.DoNotSplit_AttachToSpecificPatient)
            {
                if (PatientId == 0)
                    throw new InvalidOperationException("Patient Id is not valid.");

                if (!Guarantor.FamilyList.Any(p => p.PatientId == PatientId))
                    throw new InvalidOperationException("Patient Id doesn't belong to the family.");
            }
        }

        private void ValidateDate(DateTime date)
        {
            var minDate = new DateTime(1970, 1, 1);
            var maxDate = new DateTime(2070, 12, 31);

            // Only the date part is compared, so both bounds are inclusive at any time of day.
            if (date.Date > maxDate || date.Date < minDate)
                throw new InvalidOperationException(string.Format("Date is out of allowed range.(Max: {0} - Min: {1})", maxDate, minDate));
        }
    }

    /// <summary>
    /// The adjustment built by Apply; as an entry it is never treatment planned.
    /// </summary>
    internal class TaxDiscountAdjustment : ITaxDiscountAdjustment, ITaxDiscountEntry
    {
        public int Id { get; set; }

        public Rallato.POAssist.Account.ITransactionPatient Guarantor { get; set; }
        public Rallato.POAssist.Account.ITransactionPatient Patient { get; set; }
        public Rallato.POAssist.Account.ITransactionPatient LinkedTo { get; set; }
        public Rallato.POAssist.Account.ITransactionProvider Provider { get; set; }

        public IAdjustmentType Type { get; set; }
        public DateTime Date { get; set; }
        public decimal Amount { get; set; }

        public string NoteText { get; set; }
        public string Description { get; set; }

        public bool IsTreatmentPlanned { get { return false; } }
    }

    /// <summary>
    /// A procedure used both for loaded procedures and for posted charges. ProviderId, PatientId
    /// and GuarantorId read through the linked objects, so those objects must be set before these
    /// are read.
    /// </summary>
    internal class TaxDiscountProcedure : ITaxDiscountProcedure, ITaxDiscountEntry, IFinanceData
    {
        #region ITaxDiscountProcedure
        public DateTime Date { get; set; }
        public decimal Amount { get; set; }
        public string ProviderId { get { return Provider.ProviderId; } }
        public int PatientId { get { return Patient.PatientId; } }
        public int GuarantorId { get { return Guarantor.PatientId; } }

        public string Description { get; set; }
        public string Code { get; set; }
        public string NoteText { get; set; }
        public EChartStatus ChartStatus { get; set; }

        public int CodeId { get; set; }
        public bool DoNotBillining { get; set; }
        #endregion

        public bool IsTreatmentPlanned
        {
            get
            {
                return ChartStatus == EChartStatus.TreatmentPlanA ||
                       ChartStatus == EChartStatus.TreatmentPlanB ||
                       ChartStatus == EChartStatus.TreatmentPlanC;
            }
            set
            {
                // Setting true stores TreatmentPlanA and false stores Completed, so the B and C
                // plan statuses can be set only through ChartStatus.
                ChartStatus = value ? EChartStatus.TreatmentPlanA : EChartStatus.Completed;
            }
        }

        public ITransactionPatient Guarantor { get; set; }
        public ITransactionPatient Patient { get; set; }
        public ITransactionProvider Provider { get; set; }

        #region IFinanceData
        /// <summary>
        /// These fixed values are exposed only through IFinanceData, and Order reuses CodeId.
        /// </summary>
        EFinanceType IFinanceData.FinanceType { get { return EFinanceType.Procedure; } }
        bool IFinanceData.ApplyToPaymentAgreement { get { return false; } }
        EChartStatus IFinanceData.Chart_Status { get { return ChartStatus; } }
        EProcLogClass IFinanceData.ChargeClass { get { return EProcLogClass.Procedure; } }
        int IFinanceData.Order { get { return CodeId; } }
        #endregion

        /// <summary>
        /// Builds plain Patient and Provider objects from the record's ids; Description, Code and
        /// NoteText stay unset.
        /// </summary>
        public static TaxDiscountProcedure FromProcedure(ProcedureRecord procedure)
        {
            return new TaxDiscountProcedure
            {
                Date = procedure.Date,
                Amount = procedure.Amount,
                Provider = new Provider(procedure.ProviderId),
                Patient = new Patient(procedure.PatientId),
                Guarantor = new Patient(procedure.GuarantorId),
                ChartStatus = procedure.ChartStatus,
                CodeId = procedure.ProcCodeId,
                DoNotBillining = procedure.DonotBillIns
            };
        }

        public static TaxDiscountProcedure FromProcedure(ProcedureRecord procedure, IFamilyMembersProvider familyMemberProvider)
        {
            // Only a provider with members takes this branch; ids missing from the members fall
            // back to plain patient objects.
            if (familyMemberProvider != null && familyMemberProvider.FamilyMembers.Any())
            {
                return new TaxDiscountProcedure
                {
                    Date = procedure.Date,
                    Amount = procedure.Amount,
                    Provider = new Provider(procedure.ProviderId),
                    Patient = familyMemberProvider.FamilyMembers.FirstOrDefault(m => m.PatientId == procedure.PatientId) ?? (ITransactionPatient)new Patient(procedure.PatientId),
                    Guarantor = familyMemberProvider.FamilyMembers.FirstOrDefault(m => m.PatientId == procedure.GuarantorId) ?? (ITransactionPatient)new Patient(procedure.GuarantorId),
                    ChartStatus = procedure.ChartStatus,
                    CodeId = procedure.ProcCodeId,
                    DoNotBillining = procedure.DonotBillIns
                };
            }

            // A null or empty members provider uses the id-only overload.
            return FromProcedure(procedure);
        }
    }

    /// <summary>
    /// Running total for one patient/provider group. Amount starts at zero and CalculateTotals adds
    /// to it.
    /// </summary>
    internal class TaxDiscountTotaledItem
    {
        public int PatientId { get; set; }
        public string ProviderId { get; set; }
        public decimal Amount { get; set; }
    }
}
