/*
 * Restricts a tax or discount calculation to treatment-planned procedures: CalculateFor filters
 * the given list before the base TaxDiscount runs its calculation, and each procedure the base
 * class builds from an entry is then marked TreatmentPlanA.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.AccountAPI.TaxDiscounts.DataSource;
using Rallato.Common.Progress;
using Rallato.POAssist;
using Rallato.POAssist.Account;

namespace Rallato.AccountAPI.TaxDiscounts.Business
{
    public class TxPlannedTax : TaxDiscount
    {
        public TxPlannedTax(ITransactionPatient guarantor)
            : base(guarantor, new TaxDiscountDao())
        {
        }

        public TxPlannedTax(ITransactionPatient guarantor, ITaxDiscountDao taxDiscountDao)
            : base(guarantor, taxDiscountDao)
        {
        }

        public override void CalculateFor(IEnumerable<ITaxDiscountProcedure> procedures)
        {
            if (procedures == null)
            {
                throw new ArgumentNullException(nameof(procedures));
            }

            // Clearing first makes each call replace, not extend, the procedures from an earlier
            // call; a list with no planned items leaves Procedures empty when Calculate runs.
            Procedures.Clear();
            Procedures.AddRange(procedures.Where(p => p.IsTreatmentPlanned));

            Calculate();
        }

        protected override ITaxDiscountProcedure BuildTaxDiscountProcedure(ITaxDiscountEntry entry)
        {
            var procedure = base.BuildTaxDiscountProcedure(entry);
            procedure.ChartStatus = EChartStatus.TreatmentPlanA;
            return procedure;
        }
    }
}
