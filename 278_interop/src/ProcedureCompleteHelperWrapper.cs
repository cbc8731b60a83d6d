/*
 * Turns a native PROCEDURE buffer into a ProcedureRecord wrapped in a ProcedureContainer.
 * ParseProcedureRecord reads each field from a fixed byte offset: ints for ids, money and dates,
 * single bytes for enums and flags, and null-terminated text for strings. Money goes through
 * ConvertToMoney, and nonzero dates go through RALLATODateConverter. Zero dates leave the record's
 * own default in place. Offsets are not read in ascending order, so a layout change has to be
 * checked field by field.
 */
using System;
using Rallato.Common.Progress;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;
using Rallato.PORep;
using Rallato.PORep.Progress;


    public class ProcedureCompleteHelperWrapper
    {
		public unsafe static ProcedureContainer ParseProcedureRecord(PROCEDURE* procedureRecord, int patientId)
		{
			// Loads the patient for patientId before the record is parsed.
			Patient patient = new Patient();
			patient.Select(patientId);

		    ProcedureRecord p = new ProcedureRecord();
		    // All offsets below count bytes from the start of the native record.
		    byte* record = (byte*)procedureRecord;

		    p.PatientId = *(int*)(record + 13);
		    p.ProcedureId = *(int*)(record + 17);
		    p.GuarantorId = *(int*)(record + 21);

		    p.ChartStatus = (EChartStatus)(*(byte*)(record + 25));

			p.AuthStatus = (EPreAuthStatus)(*(byte*)(record + 26));

		    int rallatoDate = *(int*)(record + 27);
		    // A stored 0 means no date, so Date is not assigned and keeps whatever default
		    // ProcedureRecord gives it.
		    if(rallatoDate != 0)
		    {
			    DateTime date = RALLATODateConverter.ToDateTime(rallatoDate);
			    p.Date = date;
		    }

		    p.ProcCodeId = *(int*)(record + 31);
		    p.PreAuthId = *(int*)(record + 35);
		    p.ClaimId = *(int*)(record + 39);

		    p.ProcedureClass = *(byte*)(record + 43);

		    p.TxCaseVistNumber = *(byte*)(record + 44);

		    // Reads up to the first zero byte, so the native field must be null-terminated within
		    // its buffer.
		    p.ProviderId = new string((SByte*) (record + 45));

		    p.History = (*(byte*)(record + 49) == 0) ? false : true;

		    p.AuthStatus2 = (EPreAuthStatus)(*(byte*)(record + 50));

		    // Amounts are stored as whole cents, so 15000 becomes 150.00.
		    decimal money = ConvertToMoney(*(int*)(record + 51));

		    p.Amount = money;
		   
		    money = ConvertToMoney(*(int*)(record + 55));

		    p.PrInsPaidAmt = money;

		    money = ConvertToMoney(*(int*)(record + 59));

		    p.ScInsPaidAmt = money;

		    money = ConvertToMoney(*(int*)(record + 63));

		    p.PrPreAuthAmt = money;

		    rallatoDate = *(int*)(record + 67);
		    if(rallatoDate != 0)
		    {
			    DateTime date = RALLATODateConverter.ToDateTime(rallatoDate);
			    p.CreateDate = date;
		    }

		    // The secondary preauth amount sits at offset 113, past the surface and flag bytes,
		    // although it is set here beside the other preauth values.
		    money = ConvertToMoney(*(int*)(record + 113));

		    p.ScPreAuthAmount = money;

		    // Dollars and cents are copied as raw numbers, without ConvertToMoney.
		    p.ScPreAuthDollars = *(Int16*)(record + 71);

		    p.PaintFlag = (*(byte*)(record + 73) == 0) ? false : true;

		    p.ScPreAuthCents = *(byte*)(record + 74);

		    money = ConvertToMoney(*(int*)(record + 75));

		    p.MaterialCost = money;

		    money = ConvertToMoney(*(int*)(record + 79));

		    p.LabExpense = money;

		    p.CDAReason = (ECDAReason)(*(byte*)(record + 83));

		    p.CDALabCode = (ECDALabCode)(*(byte*)(record + 84));

		    p.CDALabCode2 = (ECDALabCode)(*(byte*)(record + 134));

		    p.RangeStart = (Rallato.Common.Mouth.ERallatoToothNumber)(*(byte*)(record + 85));

		    p.RangeEnd = (Rallato.Common.Mouth.ERallatoToothNumber)(*(byte*)(record + 86));

		    p.Surface = new string((SByte*) (record + 87));

		    p.Mesial = *(byte*)(record + 107);
		    p.Occlusal = (*(byte*)(record + 108) == 0) ? false : true;
		    p.Distal = (*(byte*)(record + 109) == 0) ? false : true;
		    p.Lingual = (*(byte*)(record + 110) == 0) ? false : true;
		    p.Facial = (*(byte*)(record + 111) == 0) ? false : true;
		    p.ClassFive = (*(byte*)(record + 112) == 0) ? false : true;

		    rallatoDate = *(int*)(record + 117);
		    if(rallatoDate != 0)
		    {
			    DateTime date = RALLATODateConverter.ToDateTime(rallatoDate);
			    p.TpDate = date;
		    }

		    p.ProcHasMedXCode = (*(byte*)(record + 121) == 0) ? false : true;

		    p.DO_NOT_USE_THIS_SR = (*(byte*)(record + 122));

		    p.DonotBillIns = (*(byte*)(record + 123) == 0) ? false : true;
		    p.Diagnostic = (*(byte*)(record + 124) == 0) ? false : true;

		    p.ReferralId = *(int*)(record + 125);

		    p.ReferralType = (Rallato.Common.Referral.EProviderReferralType)(*(byte*)(record + 129));

		    p.DO_NOT_USE_THIS_SR_FlagEx = *(int*)(record + 135);

		    p.TxCaseId = *(int*)(record + 139);

		    p.TxCasePosition = *(Int16*)(record + 143);

		    p.WorkStartAndCompleteDatesRequired = *(byte*)(record + 167);

		    // The work started date is at offset 172 and the completed date at 168, the reverse of
		    // the order in which they are read.
		    rallatoDate = *(int*)(record + 172);
		    if(rallatoDate != 0)
		    {
			    DateTime date = RALLATODateConverter.ToDateTime(rallatoDate);
			    p.WorkStartedDate = date;
		    }

		    rallatoDate = *(int*)(record + 168);
		    if(rallatoDate != 0)
		    {
			    DateTime date = RALLATODateConverter.ToDateTime(rallatoDate);
			    p.WorkCompletedDate = date;
		    }

		    money = ConvertToMoney(*(int*)(record + 176));

		    p.OrphanPrimInsAmt = money;

		    money = ConvertToMoney(*(int*)(record + 180));

		    p.OrphanSecInsAmt = money;

		    p.ApplyToPaymentAgreement = (*(byte*)(record + 166) == 0) ? false : true;


		    p.CheckNumber = new string((SByte*) (record + 145));

		    p.IsDorroRix = (*(byte*)(record + 184) == 0) ? false : true;

		    p.DoNotSetLastVisit = (*(byte*)(record + 185) == 0) ? false : true;



		    p.LabFee2 = ConvertToMoney(*(int*)(record + 130));

            // Wraps the record with claim insurance type None.
            return new ProcedureContainer(p, Rallato.Common.Claims.EClaimInsType.None);
		}

        /// <summary>
        /// Divides the stored cents by 100 as a decimal and rounds to two places, so 12345 gives
        /// 123.45 and -250 gives -2.50. Zero returns 0 directly.
        /// </summary>
        private static decimal ConvertToMoney(int amount)
        {
            int INTEGER_ZERO = 0;
            int ONEHUNDRED = 100;
            if(amount == INTEGER_ZERO)
            {
                return INTEGER_ZERO;
            }
            decimal money =  (decimal)ONEHUNDRED;
            return Math.Round(amount / money, 2);
        }
    }
