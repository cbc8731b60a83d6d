using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Common.Progress;
using FamilyEdit.Data;

namespace FamilyEdit.Business
{
    //
    // Objects:    AgingRecalc
    //
    // Purpose:
    // This class contains the logic for recalculating the Aging for a patient.
    //
    public class AgingRecalc
    {
        #region UpdateUnMergedAging

        #region constructor
        public AgingRecalc(IFamilyEditUnitOfWork unitOfWork)
        {
            this._unitOfWork = unitOfWork;
        }

        public void Clean()
        {
            this._unitOfWork = null;
        }

        const int TOTAL_Current = 0;
        #endregion constructor
        IFamilyEditUnitOfWork _unitOfWork;
        bool _totalsFlag;

        //
        // Function:    UpdateAgingAndTotalsByRecalc
        //
        // Parameters:
        //    destGuarantor   - [i] - destination guarantor of the patient being moved
        //    sourceGuarantor - [i] - source guarantor of the patient being moved
        //
        // Returns:
        //    A flag to indicate success or failure.
        //
        public bool UpdateAgingAndTotalsByRecalc(IPatientInfoDao destGuarantor, IPatientInfoDao sourceGuarantor)
        {
            var bStatus = true;
            var lGuarID = destGuarantor.PatId;
            var pAgingRec = this._unitOfWork.AgingRecord.LoadAgingRec(lGuarID, this._unitOfWork.Connection);

            // The snapshot is taken before CalculateAging zeroes and rebuilds the buckets, so the
            // delta below compares the pre-move aging with the recalculated one.
            var pOldAgingRec = pAgingRec.Clone();
            // A GuarantorId of zero is how LoadAgingRec signals that no aging record exists;
            // nothing is written in that case.
            if (pAgingRec.GuarantorId == 0)
            {       // No Aging Record found
                return false;
            }

            // A different first provider on the two guarantors means the patient moved between
            // offices, so the destination provider's totals also need the aging delta.
            var mergeInOtherOfficeTransfer = 0 != string.Compare(destGuarantor.ProvId1, sourceGuarantor.ProvId1);

            // The totals flag is cleared for the recalculation so Total_UpdateAging returns
            // without touching totals, then restored afterwards; the provider totals are applied
            // from the delta instead.
            var bTotalsFlag = _totalsFlag;
            _totalsFlag = false;

            // A default DateTime equals DateTime.MinValue, so CalculateAging keeps the record's
            // existing AgingDate.
            if (!CalculateAging(lGuarID, pAgingRec, new DateTime()))        // Aging adjustment code
            {
                bStatus = false;
            }
            _totalsFlag = bTotalsFlag;

            // The recalculated record is written even when CalculateAging reported failure.
            pAgingRec.UpdateRecord(this._unitOfWork.Connection);

            if (mergeInOtherOfficeTransfer)
            {
                var deltaAgingRec = pAgingRec.Clone();
                // The clone supplies a fresh record, then each bucket is set to new minus old.
                // Example: 0-30 going from 100 to 150 gives a delta of 50.
                deltaAgingRec.GetNewAgingRec();
                deltaAgingRec.Aging0to30 = pAgingRec.Aging0to30 - pOldAgingRec.Aging0to30;
                deltaAgingRec.Aging31to60 = pAgingRec.Aging31to60 - pOldAgingRec.Aging31to60;
                deltaAgingRec.Aging61to90 = pAgingRec.Aging61to90 - pOldAgingRec.Aging61to90;
                deltaAgingRec.Aging91plus = pAgingRec.Aging91plus - pOldAgingRec.Aging91plus;

                var totalCurrentTotalsRecord = LoadTotalCurrentTotalsRecord(destGuarantor.ProvId1);

                var providerAging = new ProviderAgingTotals();
                providerAging.SetWithAgingRec(deltaAgingRec);

                // Passing true adds the delta; passing false would subtract it.
                ApplyAgingToTotals(totalCurrentTotalsRecord, providerAging, true);
            }

            return bStatus;
        }


        /// <summary>
        /// This returns the shared TotalsRecord instance from the unit of work, not a copy, so a
        /// later load overwrites what it holds.
        /// </summary>
        public ITotalsRecordDao LoadTotalCurrentTotalsRecord(string szProviderId)
        {
            var totalCurrentTotalsRecord = this._unitOfWork.TotalsRecord;
            totalCurrentTotalsRecord.LoadTotalsRec(szProviderId, this._unitOfWork.Connection);
            return totalCurrentTotalsRecord;
        }

        //
        // Function:    CalculateAging
        //
        // Parameters:
        //    lGuarID     - [i] - family id of the guarantor
        //    pAgingRec   - [io]- Aging Record to use in calcultaion of Aging
        //    dNewDate    - [i] - New Date for the Aging Record
        //
        // Returns: Boolean flag indicating success or failure
        //
        bool CalculateAging(int lGuarID, IAgingRecordDao pAgingRec, DateTime dNewDate)
        {
            decimal mTotalPaid = decimal.Zero;
            decimal mBFTotalPaid = decimal.Zero;
            var bStatus = false;

            IAgingRecordDao pBFAgingRec;
            DateTime d30, d60, d90;

            // The last payment is saved because it is cleared below; when neither the current
            // ledger nor history finds a payment, these saved values are put back.
            var dLastPayDate = pAgingRec.LastPayDate;
            var mLastPayAmount = pAgingRec.LastPayAmount;

            // This copy keeps the pre-recalculation buckets for the totals delta in
            // Total_UpdateAging.
            pBFAgingRec = pAgingRec.Clone();

            pAgingRec.Aging0to30 = decimal.Zero;
            pAgingRec.Aging31to60 = decimal.Zero;
            pAgingRec.Aging61to90 = decimal.Zero;
            pAgingRec.Aging91plus = decimal.Zero;
            pAgingRec.LastPayDate = DateTime.MinValue;
            pAgingRec.LastPayAmount = decimal.Zero;
            pAgingRec.LastInsPayDate = DateTime.MinValue;
            pAgingRec.LastInsPayAmount = decimal.Zero;

            if (dNewDate > DateTime.MinValue)
            {
                pAgingRec.AgingDate = dNewDate;
            }

            // This clone is taken after zeroing, so it starts empty and accumulates only History
            // entries for the balance-forward record.
            var pInitBFAgingRec = pAgingRec.Clone();

            // The cutoffs are 30-day steps back from the aging date. Example: an aging date of 1
            // Apr gives d30 = 2 Mar, d60 = 31 Jan and d90 = 1 Jan. An entry dated on a cutoff
            // falls into the older bucket because the tests use strict >.
            d30 = pAgingRec.AgingDate.AddDays(-30);
            d60 = d30.AddDays(-30);
            d90 = d60.AddDays(-30);

            if (UpdateAging_HandleCompletedProcedures(lGuarID, d30, d60, d90, pAgingRec, pInitBFAgingRec,
                                                      ref mTotalPaid, ref mBFTotalPaid))
            {
                bStatus = UpdateAging_HandleFinanceProcedures(lGuarID, d30, d60, d90, pAgingRec,
                                                              pInitBFAgingRec, ref mTotalPaid, ref mBFTotalPaid);
                if (bStatus)
                {
                    // The totals paid are zero or negative, since only non-positive amounts are
                    // returned by UpdateAgingBuckets, so AdjustAging applies them.
                    if (mTotalPaid != decimal.Zero)
                    {
                        AdjustAging(pAgingRec, mTotalPaid);
                    }

                    if (mBFTotalPaid != decimal.Zero)
                    {
                        AdjustAging(pInitBFAgingRec, mBFTotalPaid);
                    }

                    UpdateAging_CheckForLastPayDateInHistory(lGuarID, pAgingRec);
                    if (bStatus)
                    {
                        // Calculate amount of any offsetting adjustments for current, 30, 60 and 91+ days
                        decimal[] OffsettingAdjAging = new decimal[4]; 
                        decimal[] HistOffsettingAdjAging = new decimal[4]; 
                        // The negative offsetting adjustments are collected by the finance pass.
                        // They are bucketed by date here and applied only after payments are
                        // netted.
                        foreach (IProcLogRecFamEdit pImage in this._negativeOffsettingAdjustments)
                        {
                            if (pImage.Date > d30)
                            {       // current aging bucket
                                OffsettingAdjAging[0] += pImage.Amount;
                            }
                            else if (pImage.Date > d60)
                            {       // 30 day aging bucket
                                OffsettingAdjAging[1] += pImage.Amount;
                            }
                            else if (pImage.Date > d90)
                            {       // 60 day aging bucket
                                OffsettingAdjAging[2] += pImage.Amount;
                            }
                            else
                            {       // 91+ day aging bucket 
                                OffsettingAdjAging[3] += pImage.Amount;
                            }

                            if (pImage.History)
                            {
                                if (pImage.Date > d30)
                                {       // current aging bucket
                                    HistOffsettingAdjAging[0] += pImage.Amount;
                                }
                                else if (pImage.Date > d60)
                                {       // 30 day aging bucket
                                    HistOffsettingAdjAging[1] += pImage.Amount;
                                }
                                else if (pImage.Date > d90)
                                {       // 60 day aging bucket
                                    HistOffsettingAdjAging[2] += pImage.Amount;
                                }
                                else
                                {       // 91+ day aging bucket 
                                    HistOffsettingAdjAging[3] += pImage.Amount;

                                }
                            }
                        }

                        AdjustForOffsettingAdjustments(pAgingRec, OffsettingAdjAging);
                        AdjustForOffsettingAdjustments(pInitBFAgingRec, HistOffsettingAdjAging);
                    }

                    // The balance forward must be written after offsetting adjustments are applied
                    // to the history record.
                    UpdateBalanceForward(lGuarID, pInitBFAgingRec);
                    bStatus = Total_UpdateAging(pBFAgingRec, pAgingRec, TOTAL_Current);
                    // When no payment was found anywhere, the values saved at entry are restored
                    // rather than left at MinValue and zero.
                    if (pAgingRec.LastPayDate == DateTime.MinValue)
                    {
                        pAgingRec.LastPayDate = dLastPayDate;
                        pAgingRec.LastPayAmount = mLastPayAmount;
                    }
                }
            }
            return bStatus;
        }

        string GetPatientProvider(int patId)
        {
            this._unitOfWork.LoadPatientInfo(patId);
            return this._unitOfWork.GetLoadedPatientProvId();
        }

        /// <summary>
        /// History is searched only when the recalculation found no patient payment at all.
        /// </summary>
        void UpdateAging_CheckForLastPayDateInHistory(int guarId, IAgingRecordDao pAgingRec)
        {
            if ((pAgingRec.LastPayDate == DateTime.MinValue) && (pAgingRec.LastPayAmount == decimal.Zero))
            {
                // check for the last payment in history
                var pImagePayment = this._unitOfWork.FamilyProcLogRecords.AllFamilyPayments(guarId, this._unitOfWork.Connection);
                foreach (var pLedgerImage in pImagePayment)
                {
                    UpdateLastPayDates(pAgingRec, pLedgerImage);
                }
            }
        }

        //
        // Function:    UpdateLastPayDates
        //
        // Parameters:    pAgingRec    [i]- AgingRec objectto be updated with date of last payment
        //                pLedgerImage [i]- Ledger image consulted to determine date of last payment
        // Returns:        void
        //
        // Purpose:        Calculates the date of the last payment
        //
        void UpdateLastPayDates(IAgingRecordDao pAgingRec, IProcLogRecFamEdit ledgerImage)
        {
            // Ledger payment amounts are negative, so they are negated to a positive last-pay
            // amount. Payments sharing the latest date are summed.
            if (ledgerImage.ProcLogClass == EProcLogClass.Payment)
            {       // for patient payments
                if (ledgerImage.Date == pAgingRec.LastPayDate)
                {   // If the two dates are equal, add this payment amount, to the
                    // amount of the lastpayment
                    pAgingRec.LastPayAmount += -ledgerImage.Amount;
                }
                else if (ledgerImage.Date > pAgingRec.LastPayDate)
                {   // Is this payment more recent than the last payment so far
                    // found? If so, update the Last PayDate and amount paid.
                    pAgingRec.LastPayDate = ledgerImage.Date;
                    pAgingRec.LastPayAmount = -ledgerImage.Amount;
                }
            }
            else if (ledgerImage.ProcLogClass == EProcLogClass.Insurance)
            {   // Insurance payment
                if (ledgerImage.Date == pAgingRec.LastInsPayDate)
                {   // If the two dates are equal, add this payment amount, to the
                    // amount of the last payment
                    pAgingRec.LastInsPayAmount += -(ledgerImage.Amount);
                }
                else if (ledgerImage.Date > pAgingRec.LastInsPayDate)
                {   // Is this payment more recent than the last payment so far found?
                    // If so, update the Last PayDate and amount paid.
                    pAgingRec.LastInsPayDate = ledgerImage.Date;
                    pAgingRec.LastInsPayAmount = -(ledgerImage.Amount);
                }
            }
        }

        //
        // Function:    AdjustAging
        //
        // Parameters:    Guarantor aging record
        //                mAmount   - amount to deduct from aging buckets
        //
        // Returns:        boolean flag indicating success or failure
        //
        // Purpose:        Deducts the amount from the aging buckets, oldest bucket first
        //
        bool AdjustAging(IAgingRecordDao agingRec, decimal mAmount)
        {
            // Zero passes this check and leaves every bucket unchanged.
            if (mAmount > decimal.Zero)
            {
                return false;
            }

            var agingBucket = agingRec.Aging91plus;
            mAmount = AdjustSingleAging(ref agingBucket, mAmount);
            agingRec.Aging91plus = agingBucket;

            agingBucket = agingRec.Aging61to90;
            mAmount = AdjustSingleAging(ref agingBucket, mAmount);
            agingRec.Aging61to90 = agingBucket;

            agingBucket = agingRec.Aging31to60;
            mAmount = AdjustSingleAging(ref agingBucket, mAmount);
            agingRec.Aging31to60 = agingBucket;

            agingBucket = agingRec.Aging0to30;
            mAmount = AdjustSingleAging(ref agingBucket, mAmount);
            agingRec.Aging0to30 = agingBucket;

            if (mAmount != decimal.Zero)
            {
                agingRec.Aging0to30 = mAmount;
            }
            return true;
        }

        /// <summary>
        /// Adds a negative amount to one bucket, clamping the bucket at zero, and returns what is
        /// left. Example: a bucket of 40 with -100 becomes 0 and returns -60; a bucket of 40 with
        /// -30 becomes 10 and returns 0. An empty bucket is skipped and the full amount is passed
        /// on.
        /// </summary>
        decimal AdjustSingleAging(ref decimal agingBucket, decimal mAmount)
        {
            decimal mLeftover = mAmount;
            if (agingBucket != decimal.Zero)
            {
                agingBucket += mAmount;
                if (agingBucket < decimal.Zero)
                {
                    mLeftover = agingBucket;
                    agingBucket = decimal.Zero;
                }
                else
                {
                    mLeftover = decimal.Zero;
                }
            }
            return mLeftover;
        }

        private readonly List<IProcLogRecFamEdit> _negativeOffsettingAdjustments = new List<IProcLogRecFamEdit>();

        //
        // Function:    UpdateAging_HandleFinanceProcedures
        //
        // Parameters:    lGuarID    - [i] - guarantor id
        //                d30, d60, d90 - [i] - date of 0-30, 31-60, 61-90 agings
        //                pAgingRec    - [io]- Aging Record to use in calcultaion of patient Aging
        //                pBFAgingRec  - [io]- Aging Record to use in calcultaion of Guarantor Aging
        // Returns: Boolean flag indicating success or failure
        //
        bool UpdateAging_HandleFinanceProcedures(int guarId, DateTime d30, DateTime d60, DateTime d90,
                                                    IAgingRecordDao pAgingRec, IAgingRecordDao pBFAgingRec, ref decimal pmTotalPaid, ref decimal pmBFTotalPaid)
        {
            var bStatus = true;
            // The list is cleared so that adjustments from an earlier family or run are not
            // applied twice.
            this._negativeOffsettingAdjustments.Clear();      // reset the logic
            var pImage = this._unitOfWork.FamilyProcLogRecords.AllFamilyPayments(guarId, this._unitOfWork.Connection);
            foreach (var ledgerImage in pImage)
            {
                if (ledgerImage.ChartStatus == EChartStatus.Financial)
                {
                    // check for offsetting adjustment products - work on them last so that there is no conflict with negative income processing
                    if (ledgerImage.ProcLogClass == EProcLogClass.Adjustment
                        && ledgerImage.AdjustmentFlag == 1
                        && ledgerImage.Amount < decimal.Zero)
                    {   // negative adjustment - much like negative income entries (but be in finance category status)
                        // we need to add them to list for processing
                        this._negativeOffsettingAdjustments.Add(ledgerImage);
                    }
                    else if (ledgerImage.ProcLogClass == EProcLogClass.BalanceForward
                                && ledgerImage.Amount > decimal.Zero)
                    {       // For the main income entry we use proclogorder to determine if it is the main entry
                        // Only the main income entry, order 1, is distributed. Its four fields
                        // hold the amounts per age bracket as they were when written, and they are
                        // shifted to older buckets as the entry ages.
                        if (ledgerImage.ProcLogOrder == 1)
                        {       // we are looking at the main income entry - now determine how to distribute the income on aging
                            // The two-day margin beyond each cutoff decides when the stored
                            // brackets move one bucket older.
                            if (ledgerImage.Date > d30.AddDays(2))
                            {
                                pAgingRec.Aging0to30 += ledgerImage.AmtPInsPaid;
                                pAgingRec.Aging31to60 += ledgerImage.AmtSInsPaid;
                                pAgingRec.Aging61to90 += ledgerImage.Material;
                                pAgingRec.Aging91plus += ledgerImage.LabExpense;
                            }
                            else if (ledgerImage.Date > d60.AddDays(2))
                            {
                                pAgingRec.Aging31to60 += ledgerImage.AmtPInsPaid;
                                pAgingRec.Aging61to90 += ledgerImage.AmtSInsPaid;
                                pAgingRec.Aging91plus += ledgerImage.Material + ledgerImage.LabExpense;
                            }
                            else if (ledgerImage.Date > d90.AddDays(2))
                            {
                                pAgingRec.Aging61to90 += ledgerImage.AmtPInsPaid;
                                pAgingRec.Aging91plus += ledgerImage.AmtSInsPaid + ledgerImage.Material + ledgerImage.LabExpense;
                            }
                            else
                            {
                                pAgingRec.Aging91plus += ledgerImage.Amount;
                            }
                        }

                    }
                    else
                    {       // for negative income entries and offsetting adjustmens - just let the distribution stand as is  
                        pmTotalPaid += UpdateAgingBuckets(ledgerImage, pAgingRec, d30, d60, d90);
                        if (ledgerImage.History)
                        {
                            pmBFTotalPaid += UpdateAgingBuckets(ledgerImage, pBFAgingRec, d30, d60, d90);
                        }
                    }
                }
            }
            return bStatus;
        }

        //
        // Function:    UpdateBalanceForward
        //
        // Parameters:    guarid - guarantor id
        //                pAgingRec  - [io]- Aging Record to use in calcultaion of Aging
        //
        // Returns:        void
        //
        // Purpose:        Update Balance forward 
        //
        public void UpdateBalanceForward(int guarId, IAgingRecordDao pAgingRec)
        {
            var pImage = this._unitOfWork.FamilyProcLogRecords.AllFamilyPayments(guarId, this._unitOfWork.Connection);
            foreach (var ledgerImage in pImage)
            {
                // The entry with ProcLogOrder 0 is the balance-forward entry. Only the first one
                // found is rewritten, and its Amount is kept equal to the sum of the four
                // brackets.
                if (ledgerImage.ChartStatus == EChartStatus.Financial
                        && ledgerImage.ProcLogClass == EProcLogClass.BalanceForward
                        && ledgerImage.ProcLogOrder == 0)
                {   // balance forward entry
                    ledgerImage.AmtPInsPaid = pAgingRec.Aging0to30;
                    ledgerImage.AmtSInsPaid = pAgingRec.Aging31to60;
                    ledgerImage.Material = pAgingRec.Aging61to90;
                    ledgerImage.LabExpense = pAgingRec.Aging91plus;
                    ledgerImage.Amount = pAgingRec.Aging0to30 + pAgingRec.Aging31to60 + pAgingRec.Aging61to90 + pAgingRec.Aging91plus;
                    ledgerImage.Update(this._unitOfWork.Connection);
                    break;
                }
            }
        }

        //
        // Function:    UpdateAging_HandleCompletedProcedures
        //
        // Parameters:    lGuarID    - [i] - guarantor id
        //                d30, d60, d90 - [i] - date of 0-30, 31-60, 61-90 agings
        //                pAgingRec    - [io]- Aging Record to use in calcultaion of Aging
        //                pBFAgingRec  - [io]- Aging Record to use in calcultaion of Guarantor Aging
        // Returns: Boolean flag indicating success or failure
        //
        public bool UpdateAging_HandleCompletedProcedures(int guarId, DateTime d30, DateTime d60, DateTime d90, IAgingRecordDao pAgingRec, IAgingRecordDao pBFAgingRec, ref decimal pmTotalPaid, ref decimal pmBFTotalPaid)
        {
            var bStatus = true;
            var pImage1 = this._unitOfWork.FamilyProcLogRecords.CompletedFamilyProcedures(guarId, this._unitOfWork.Connection);
            foreach (var ledgerImage in pImage1)
            {
                // Only completed procedures are counted. Positive charges go into buckets, and
                // negative amounts are summed into the paid totals for later netting.
                if (ledgerImage.ChartStatus == EChartStatus.Completed)
                {
                    pmTotalPaid += UpdateAgingBuckets(ledgerImage, pAgingRec, d30, d60, d90);
                    if (ledgerImage.History)
                    {
                        pmBFTotalPaid += UpdateAgingBuckets(ledgerImage, pBFAgingRec, d30, d60, d90);
                    }
                }
            }
            return bStatus;
        }

        //
        // Function:    UpdateAgingBuckets
        //
        // Parameters:    ledgerImage    [i] - ledger image to use in calcultation of Aging
        //                pAgingRec      [io]- Aging Record to update in calcultaion of Aging
        //                d30, d60, d90  [i] - date to determine in aging bucket
        //
        // Returns:        decimal amt
        //
        // Purpose:        calculate amount to go into aging buckets
        //                 dispatches the amount in accordance with the date
        //
        public decimal UpdateAgingBuckets(IProcLogRecFamEdit ledgerImage,
            IAgingRecordDao agingRec, DateTime d30, DateTime d60, DateTime d90)
        {
            var amt = decimal.Zero;
            if (ledgerImage.Amount > decimal.Zero)
            {
                if (ledgerImage.Date > d30)
                {
                    agingRec.Aging0to30 += ledgerImage.Amount;
                }
                else if (ledgerImage.Date > d60)
                {
                    agingRec.Aging31to60 += ledgerImage.Amount;
                }
                else if (ledgerImage.Date > d90)
                {
                    agingRec.Aging61to90 += ledgerImage.Amount;
                }
                else
                {
                    agingRec.Aging91plus += ledgerImage.Amount;
                }
            }
            else
            {
                amt = ledgerImage.Amount;
            }
            return amt;
        }

        //
        // Function:    Total_UpdateAging
        //
        // Parameters:    oldAgingRec - [i] - old Aging Record containing old information
        //                pAgingRec   - [io]- Aging Record to use in calcultaion of Aging
        //                iType       - [i] - Type
        //
        // Returns: Boolean flag indicating success or failure
        //
        bool Total_UpdateAging(IAgingRecordDao oldAgingRec, IAgingRecordDao newAgingRec, int iType)
        {
            var bStatus = false;
            if (!_totalsFlag)
            {
                return true;
            }

            string szProvider = GetPatientProvider(newAgingRec.GuarantorId);
            // An empty provider skips the totals update entirely.
            if (szProvider.Length > 0)
            {
                decimal[] mChange = new decimal[5];
                var pTotalsRec = this._unitOfWork.TotalsRecord;
                if (iType == TOTAL_Current)
                { // Load totals record for current provider
                    pTotalsRec.LoadTotalsRec(szProvider, this._unitOfWork.Connection);
                }

                // Update Aging at Family Level
                mChange[0] = newAgingRec.Aging0to30 - oldAgingRec.Aging0to30;
                mChange[1] = newAgingRec.Aging31to60 - oldAgingRec.Aging31to60;
                mChange[2] = newAgingRec.Aging61to90 - oldAgingRec.Aging61to90;
                mChange[3] = newAgingRec.Aging91plus - oldAgingRec.Aging91plus;

                pTotalsRec.Rec_0 += mChange[0];
                pTotalsRec.Rec_30 += mChange[1];
                pTotalsRec.Rec_60 += mChange[2];
                pTotalsRec.Rec_90 += mChange[3];

                // If total aging goes from positive to negative, or from negative to positive, and that total sits in the 0-30 bucket
                // Then update the CurrentCreditBalance accordingly

                if ((newAgingRec.Aging0to30 >= decimal.Zero) && (oldAgingRec.Aging0to30 < decimal.Zero))
                {
                    // went from negative to positive - add the amount in the old 0-30 bucket
                    pTotalsRec.CurrentCreditBalance -= oldAgingRec.Aging0to30;
                }
                else if ((newAgingRec.Aging0to30 < decimal.Zero) && (oldAgingRec.Aging0to30 >= decimal.Zero))
                {
                    // went from positive to negative - subtract the amount in the new 0-30 bucket
                    pTotalsRec.CurrentCreditBalance += newAgingRec.Aging0to30;
                }
                else if ((newAgingRec.Aging0to30 < decimal.Zero) && (oldAgingRec.Aging0to30 < decimal.Zero))
                {
                    // Already in the negative - just get the difference
                    pTotalsRec.CurrentCreditBalance += (newAgingRec.Aging0to30 - oldAgingRec.Aging0to30);
                }
                pTotalsRec.UpdateRecord(this._unitOfWork.Connection);
            }
            return bStatus;
        }

        //
        // Function:    ApplyAgingToTotals
        //
        // Parameters: totalsRec     - [io]- totals record
        //             agingData     - [i] - aging data
        //             bIncrement    - [i] - true to increment data,
        //                                   false to decrement
        //
        // Returns: None
        //
        public void ApplyAgingToTotals(ITotalsRecordDao totalsRec, ProviderAgingTotals agingData, bool bIncrement)
        {
            if (bIncrement)
            {
                totalsRec.Rec_0 += agingData.Current;
                // Only a negative Current amount moves the credit balance, and then by its
                // absolute value.
                if (agingData.Current < decimal.Zero)
                {
                    totalsRec.CurrentCreditBalance += Math.Abs(agingData.Current);
                }
                totalsRec.Rec_30 += agingData.Aging0To30;
                totalsRec.Rec_60 += agingData.Aging31To60;
                totalsRec.Rec_90 += agingData.Aging61To90;
                totalsRec.Rec120 += agingData.AgingOver90;
            }
            else
            {
                totalsRec.Rec_0 -= agingData.Current;
                if (agingData.Current < decimal.Zero)
                {
                    totalsRec.CurrentCreditBalance -= Math.Abs(agingData.Current);
                }
                totalsRec.Rec_30 -= agingData.Aging0To30;
                totalsRec.Rec_60 -= agingData.Aging31To60;
                totalsRec.Rec_90 -= agingData.Aging61To90;
                totalsRec.Rec120 -= agingData.AgingOver90;
            }
        }

        //
        // Function:    AdjustForOffsettingAdjustments
        //
        // Parameters:    AgingRec                 [io]- Aging Rec to adjust for offsetting Adjustments
        //                OffsettingAdjAging[]    [i] - Array holding offsetting adjustment amounts
        //
        // Returns:        void
        //
        // Purpose:        Account for offsetting Adjustment Entries
        //
        public void AdjustForOffsettingAdjustments(IAgingRecordDao AgingRec, decimal[] OffsettingAdjAging)
        {
            int iCount;
            var balanceForward = decimal.Zero;
            decimal[] agings = new decimal[4];
            agings[0] = AgingRec.Aging0to30 = AgingRec.Aging0to30 + OffsettingAdjAging[0];
            agings[1] = AgingRec.Aging31to60 = AgingRec.Aging31to60 + OffsettingAdjAging[1];
            agings[2] = AgingRec.Aging61to90 = AgingRec.Aging61to90 + OffsettingAdjAging[2];
            agings[3] = AgingRec.Aging91plus = AgingRec.Aging91plus + OffsettingAdjAging[3];

            // update the agings based on balance forward; save the current and history type..
            for (iCount = 0; iCount <= 3; iCount++)
            {
                var aging = agings[iCount];
                balanceForward = agings[iCount] = aging + balanceForward;
                if (balanceForward < decimal.Zero)
                {
                    agings[iCount] = decimal.Zero;
                }
                else
                {
                    balanceForward = decimal.Zero;
                }
            }
            AgingRec.Aging0to30 = agings[0];
            AgingRec.Aging31to60 = agings[1];
            AgingRec.Aging61to90 = agings[2];
            AgingRec.Aging91plus = agings[3];

            if (balanceForward < decimal.Zero)
            {
                AdjustAging(AgingRec, balanceForward);
            }
        }
        #endregion UpdateUnMergedAging
    }
}
