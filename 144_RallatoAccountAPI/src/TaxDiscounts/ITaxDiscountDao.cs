/*
 * Storage calls for tax discounts. They cover a fee schedule lookup, types and providers with a
 * cache flag, and procedures by id or by guarantor and date. They also cover transactions per
 * provider, saves, and server time.
 */
using System;
using System.Collections.Generic;
using Rallato.Common.Finance;
using Rallato.POAssist.Account;

namespace Rallato.AccountAPI.TaxDiscounts
{
    public interface ITaxDiscountDao
    {
        ITaxDiscountFeeSchedule LoadFeeSchedule(int procedureCode, int feeType);
        IEnumerable<ITaxDiscountDefinition> LoadTaxDiscountTypes(bool cachedValues);
        IEnumerable<ITransactionProvider> LoadProviders(bool cachedValues);
        IEnumerable<ITaxDiscountProcedure> LoadProcedures(IEnumerable<int> proceduresIDs);
        IEnumerable<ITaxDiscountProcedure> LoadProcedures(int guarantorId, DateTime procedureDate);
        IEnumerable<ITransactionEntry> LoadTransactionsFor(string providerId, int guarantorId);
        bool Save(ITaxDiscountProcedure procedure);
        bool Save(ITaxDiscountAdjustment adjustment);
        DateTime GetServerDateTime();
    }
}
