/*
 * Defines the split and calculation options and the tax discount contract. The contract holds the
 * date, patient, provider and note, the split and allocation settings, and a definition. It also
 * holds loaded procedures, computed entries, three ways to calculate, and Apply.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Finance;
using Rallato.POAssist.Account;

namespace Rallato.AccountAPI.TaxDiscounts
{
    public enum TaxDiscountProviderSplitType
    {
        SplitByProvider,
        ApplyToSpecificProvider
    }

    public enum TaxDiscountCalculateForOption
    {
        ProceduresOnDate,
        SelectedProcedures
    }

    /// <summary>
    /// With no access modifier, the interface is internal to its assembly.
    /// </summary>
    interface ITaxDiscount
	{
        DateTime Date { get; set; }
        int PatientId { get; set; }
        string ProviderId { get; set; } 
        string Note { get; set; } 
        ITransactionPatient Guarantor { get; }
        TaxDiscountProviderSplitType ProviderSplitType { get; set; }
        EPaymentAllocationType AllocationType { get; set; }
        ITaxDiscountDefinition Definition { get; set; }
        List<ITaxDiscountProcedure> Procedures { get; }
        List<ITaxDiscountEntry> Entries { get; }
        void CalculateOnDate(DateTime procedureDate);
        void CalculateFor(IEnumerable<ITaxDiscountProcedure> procedures);
        void Calculate();
        void Apply();
    }
}
