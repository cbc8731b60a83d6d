using ClaimsApi.Dao_Interfaces;
using Rallato.Common.Claims;
using Rallato.Persist.Common;
using System;

namespace ClaimsApi.Business
{
    public class FeeScheduleHelper
    {
        private IFeeScheduleDao feeScheduleDao;
        IConnection connection;

        public FeeScheduleHelper(IFeeScheduleDao feeScheduleDao, IConnection con)
        {
            this.feeScheduleDao = feeScheduleDao;
            connection = con;
        }

        /// <summary>
        /// The report name's last character, or last two when that character is 1 or 7, sets the
        /// schedule. For example, "XYZF1" gives F1, which means F. When the code is neither I, F1
        /// nor M7, option bits 4 to 6 (mask 112, divided by 16) can override it: 1 means F and 2
        /// means I. Names of two characters or fewer give None.
        /// </summary>
        public FeeScheduleType GetFeeScheduleType(Int32 insuranceClaimOptions, String reportName)
        {
            FeeScheduleType feeScheduleType = FeeScheduleType.None;

            //Build the fee schedule criteria For Pro.
            //defaults fee schedule criteria
            //There are the optional preferences for claims
            //Network claim fee (1)
            //Office claim fee (2)
            //Patient claim fee (3)
            //If there happens to be no custom report and the options are set use it.
            if (reportName.Length > 2)
            {
                string code = reportName.Substring(reportName.Length - 1);
                if (code.Equals("1") || code.Equals("7"))
                {
                    code = reportName.Substring(reportName.Length - 2);
                }
                if (!code.Equals("I"))
                {
                    //Only check for the free fee schedule if it is not insurance.
                    if (!code.Equals("F") || !reportName.Equals("DWNLDOFF"))
                    {
                        if (!code.Equals("F1") && !code.Equals("M7"))
                        {
                            int intTemp = insuranceClaimOptions & 112;
                            intTemp = intTemp / 16;
                            if (intTemp == 1)
                            {
                                feeScheduleType = FeeScheduleType.F;
                            }
                            else if (intTemp == 2)
                            {
                                code = "I";
                            }
                        }
                    }
                }
                if (code.Equals("I"))
                {
                    feeScheduleType = FeeScheduleType.I;
                }
                else if (code.Equals("F")
                    || code.Equals("F1")
                    || code.Equals("M7"))
                {
                    feeScheduleType = FeeScheduleType.F;
                }
                else if (reportName.Equals("DX2012HD")
                    || reportName.Equals("DX2018HD")
                    || reportName.Equals("DX2019HD"))
                {
                    feeScheduleType = FeeScheduleType.HD;
                }
            }
            return feeScheduleType;
        }

        public Decimal GetFeeAmount(IClaimProcedureContainer proc, FeeScheduleType feeScheduleType, IClaim claim, ClaimsApi.Interfaces.IPelneroClaimDto dto)
        {
            Decimal retFee = proc.Amount;
            if (feeScheduleType == FeeScheduleType.None)
            {
                return retFee;
            }
            else if (feeScheduleType == FeeScheduleType.HD)
            {
                retFee = GetContractFeeAmount(proc, claim, dto);
            }
            else
            {
                short feeNumber = GetFeeNumber(feeScheduleType, claim, dto);
                if (feeNumber != 0)
                {
                    retFee = feeScheduleDao.GetFeeSchedule(proc.ProcedureCodeId, feeNumber, connection);
                }

            }
            return retFee;
        }

        private short GetFeeNumber(FeeScheduleType feeScheduleType, IClaim claim, ClaimsApi.Interfaces.IPelneroClaimDto dto)
        {
            short feeNumber = 0;
            if (feeScheduleType == FeeScheduleType.I)
            {
                feeNumber = (short)claim.Insurance.FeeSchedule;
            }
            else if (feeScheduleType == FeeScheduleType.F)
            {
                //Get the fee number to be used by Fee_Schedule procedure.
                feeNumber = (short)(dto.BillingProvider.FeeSchedule + 1);
            }

            return feeNumber;
        }

        // This procedure finds the fee for patient or Other Provider or insurance
	    /*
        Rule to find fee is as follows   
        If fee is 0 or equal to patient Contract amount then adjusted fee = Patient Amount else
        If patient has contract fee (>0) For the service billed then adjusted fee = Patient Amount else
        If there is contract fee (>0) For service billed to Insurance then adjusted fee = Insurance Contract Amount Else
        adjusted fee = Other Provider contract fee. 

        When the amount is posted as the office fee, we do not need to apply any contract rates. 
	    Originally this flag was set if the amount billed = 0.  This proved to not be a good indicator of an 
	    office posted fee when the insurance fee calculates to 0.  We then thought it might be more accurate to 
	    set the flag if the amount billed = Fee_Schedule amount billed.  However, there are cases where the user 
	    blanks out the fee column in the Posting Interface setting the overridden units to 0 causing the flag 
	    described previously to for an insurance claim. 
	    */
        private Decimal GetContractFeeAmount(IClaimProcedureContainer proc, IClaim claim, ClaimsApi.Interfaces.IPelneroClaimDto dto)
        {
            Decimal retFee = proc.Amount;
            //Get the fee number to be used by Fee_Schedule procedure for the patient's, office's and insurance's fee.
            short patFeeNumber = claim.ClaimPatient.FeeSchedule;
            // The office fee is always looked up in schedule 1.
            short officeFeeNumber = 1;
            short insuranceFeeNumber = (short)claim.Insurance.FeeSchedule;
            short insOtherProvConFee = (short)(dto.BillingProvider.FeeSchedule + 1);

            //Get the fees for the patient, the office, insurance, and other provider
            Decimal patientAmtBilled = feeScheduleDao.GetFeeSchedule(proc.ProcedureCodeId, patFeeNumber, connection);
            Decimal offOtherProvConFee = feeScheduleDao.GetFeeSchedule(proc.ProcedureCodeId, officeFeeNumber, connection);

            Decimal insAmtBilled = feeScheduleDao.GetFeeSchedule(proc.ProcedureCodeId, insuranceFeeNumber, connection);

            Decimal otherProvAmtBilled = feeScheduleDao.GetFeeSchedule(proc.ProcedureCodeId, insOtherProvConFee, connection);

            //Actually Adjust fees according to contract fees
            if (((patFeeNumber != 0) && (patFeeNumber == insuranceFeeNumber)))   //Charge the same fee to ins as you charge to the patient.
            {
                retFee = proc.Amount;
            }
            else if (patientAmtBilled > 0.0M)
            {
                retFee = proc.Amount;
            }
            else
            {
                Decimal contractFee;
                // The insurance contract fee is used when it is positive. Otherwise the other
                // provider's fee is used.
                if (insAmtBilled > 0.0M)
                {
                    contractFee = insAmtBilled;
                    retFee = GetHeartlandContractFee(proc.Amount, contractFee, offOtherProvConFee);
                }
                else
                {
                    contractFee = otherProvAmtBilled;
                    retFee = GetHeartlandContractFee(proc.Amount, contractFee, offOtherProvConFee);
                }
            }
            return retFee;
        }

        // Assumes parameter 1 has been validated to be the amount charged to the patient
        private Decimal GetHeartlandContractFee(Decimal postedAmount, Decimal insORprovFee, Decimal officeFee)
        {
            Decimal adjFee = officeFee;
            // posted amount = ins fee That's less than office fee
            if ((postedAmount == insORprovFee) && (insORprovFee < officeFee))
            {
                // use office fee and calculate to contract percentage
                adjFee = officeFee;
            }
            // posted amount > ins fee, treat like patient fee
            else if (postedAmount > insORprovFee)
            {
                // use office fee and posted amount
                adjFee = officeFee;
            }
            // the posted amount is patient $0
            else if (postedAmount == 0.0M)
            {
                adjFee = postedAmount;
            }
            // posted amount < ins fee, treat like patient fee
            else if (postedAmount <= insORprovFee)
            {
                // use posted amount and office contract percentage
                adjFee = postedAmount;
            }
            else
            {
                // default action
                adjFee = officeFee;
            }
            return adjFee;
        }
    }
}
