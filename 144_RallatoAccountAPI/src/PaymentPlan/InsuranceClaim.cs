/*
 * Builds, saves and prints an insurance claim for a single payment-plan procedure. FillClaimRecord
 * fills the wrapped FullClaimRecord from the patient, the procedure, the claim options and the
 * insurance estimator. Save then writes the claim and posts the procedure amount to the totals
 * table. CreateReportRecord builds a printer report record that refers to the claim by ClaimId and
 * marks the claim as sent. All three methods share the one claim record, so they are meant to run
 * in that order, and each catches its own exceptions, writes the message to the console and
 * returns false instead of throwing.
 */
using System;
using Rallato.Persist.Core;
using Rallato.PORep.Finance;
using Rallato.POAssist;
using Rallato.PORep.Claims;
using Rallato.PORep.Practice;
using Rallato.PORep.Misc;
using Rallato.PORep;
using Rallato.POAssist.Progress.Items;
using Rallato.Persist;
using Rallato.LegacyReports;
using Rallato.Common.OptionsFramework;
using Rallato.Common.Progress;
using Rallato.Persist.Common;
using Rallato.Common;
using InsEstimator;
using static InsEstimator.GuesEnums;
using Rallato.Common.Claims;

namespace Rallato.AccountAPI.PaymentPlan
{
	public class InsuranceClaim
	{
		/// <summary>
		/// The one claim record that every method reads and changes, so each instance handles a
		/// single claim.
		/// </summary>
		FullClaimRecord _claimRecord;

		public InsuranceClaim()
		{
			_claimRecord = new FullClaimRecord();
		}

		public bool Save(Connection con, ProcedureContainer procedure)
		{
			bool saveSuccess = true;
            // The claim row is written first, and the totals table is touched only when that save
            // succeeds.
            saveSuccess = _claimRecord.SavePaymentPlanClaimRecordOnly(con);
			//Update the totals table
			if(saveSuccess)
			{
				short month = 0;
				short year = 0;
				short account = 0;
				string providerId = string.Empty;
                try
                {
                    providerId = procedure.ProviderId;
                    // The totals record is built with month, year and account all zero, plus the
                    // procedure's provider id.
                    TotalsRecord totalsRecord = new TotalsRecord(month, year, account, providerId, con);
                    // Posts the procedure amount as a finance charge transaction before Update
                    // writes the totals back.
                    TotalsRecord.TotalTrans(totalsRecord, TotalsRecord.ETotalsFTransType.TRANS_FINCHARGE, procedure.Amount, 0.0M);
                    saveSuccess = totalsRecord.Update(con);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    saveSuccess = false;
                }
            }
			return saveSuccess;
		}//end method:Save

		public int ClaimId
		{
			get { return _claimRecord.ClaimId; }
		}

		public bool FillClaimRecord(EntityCollection<ProviderRecord> providerRecordList, Patient thePatient, ProcedureContainer procedure, string payPlanProv, DateTime claimDate, byte insuranceType)
		{
			bool success = true;
			try
			{
				Patient insuredPatient		= null;

				_claimRecord.DateOfClaim	= claimDate;	
				_claimRecord.ClaimType		= (byte)EClaimType.Claim;	
				_claimRecord.Status			= (byte)EClaimStatus.Created;

				_claimRecord.InsType		= (EClaimInsType)insuranceType;

				_claimRecord.PatId			= thePatient.PatientId;	
				_claimRecord.GuarId			= thePatient.GuarantorId;
				_claimRecord.ClaimInfId		= thePatient.ClaimInfId;	

				// The billing-provider option defaults to 1 when unset. The procedure-provider and
				// specific-default-provider choices are handled explicitly, and any other value
				// falls through to the patient's primary provider.
				int officeProviderOption	= OptionsProvider.Default.GetOptionValue(OptionKey.DefaultClaimBillingProvider, 1);
				
				if(officeProviderOption == (int)COptionsClaimsEOBs.EClaimsEOBsOfficeProvider.ClaimsEOBs_ProcedureProvider)
				{
					_claimRecord.ProvId = procedure.ProviderId;
				}
				else if(officeProviderOption == (int)COptionsClaimsEOBs.EClaimsEOBsOfficeProvider.ClaimsEOBs_SpecificDefaultProvider)
				{
					string defaultProv	= OptionsProvider.Default.GetOptionValue(OptionKey.DefaultClaimBillingProviderID, string.Empty);
					// The configured id is used as is, even when it is empty.
					_claimRecord.ProvId = defaultProv;
				}
				else
				{//option_primaryInsProvider
					_claimRecord.ProvId = thePatient.PrimaryProvider.ProviderId;
				}

				// Primary insurance fields are copied only when the patient has primary dental
				// insurance, and otherwise keep the values of a new FullClaimRecord.
				if(thePatient.HasPrimaryDentalIns)
				{
					_claimRecord.InsuredId			= thePatient.PrimInsured.InsuredId;
					_claimRecord.SigonFile			= thePatient.PrimInsured.SignatureOnFile;
					_claimRecord.InsPartyId			= thePatient.PrimInsured.InsPartyId;
					_claimRecord.InsId				= thePatient.PrimInsured.CarrierId;
					_claimRecord.IdNum				= thePatient.PrimInsured.IdNum;
				}//end if:[the patient has primary ins]

				if(thePatient.PatientEmployer != null)
				{
					_claimRecord.EmployerId = thePatient.GetEmployerId();
				}

				// When the insured party is someone other than the patient, that person's employer
				// replaces the patient's, provided they have one.
				if(_claimRecord.InsPartyId != _claimRecord.PatId)
				{
					insuredPatient = new Patient(_claimRecord.InsPartyId);
					if(insuredPatient.PatientEmployer != null)
					{
						_claimRecord.EmployerId = insuredPatient.GetEmployerId();
					}
				}

				// With a non-zero carrier id the claim format comes from the patient's primary
				// dental insurance, and otherwise ADA_1999 is used.
				if(_claimRecord.InsId != 0)
				{
					_claimRecord.ClaimFmt		= (byte)thePatient.PrimaryDentalInsurance.ClaimFormat;
				}
				else
				{
					_claimRecord.ClaimFmt = (byte)EDefaultClaimFormat.ADA_1999;
				}

				if(thePatient.HasSecondaryDentalIns)
				{
					if(thePatient.HasSecondaryDentalIns)
					{
						_claimRecord.SecInsuredId		= thePatient.SecInsured.InsuredId;
						_claimRecord.SecSignonFileFlg	= thePatient.SecInsured.SignatureOnFile;
						_claimRecord.SecInsPartyId		= thePatient.SecInsured.InsPartyId;
						_claimRecord.SecInsId			= thePatient.SecInsured.CarrierId;
						_claimRecord.SecIdNum			= thePatient.SecInsured.IdNum;
					}
					// The secondary employer comes from the secondary insured party when that
					// party is not the patient, and from the patient otherwise.
					if(_claimRecord.SecInsPartyId != _claimRecord.PatId)
					{
						insuredPatient = new Patient(_claimRecord.SecInsPartyId);
						_claimRecord.SecEmpId = insuredPatient.GetEmployerId();
					}
					else
					{
						_claimRecord.SecEmpId = thePatient.GetEmployerId();
					}
				}
				// All we really care about is LGTotal (main estimate) and TotPatIns/TotPatInsCash (insurance paid)
                InsEstimator.EstimatorSingleton.SetInsEstimator(thePatient.PatientId, 0, GuestimateOptions.Default, false);
				// The estimator is first set up for this patient and then asked for the
				// procedure's total insurance estimate, an int that becomes the claim's decimal
				// Est.
				int estimate = InsEstimator.EstimatorSingleton.GetProcedureDataItem(procedure.ProcedureId,(int)EProcedureEst.TotalInsEst);
				_claimRecord.Est				= new decimal(estimate);	
				_claimRecord.TotalBilled		= procedure.Amount;

				// Runs last and sets RenderProvId and PayRscId from the options, leaving the
				// ProvId chosen above untouched.
				GetRenderingPayToProviderID_SingleProcedure(thePatient, procedure, providerRecordList);
			}//end try
			catch(Exception ex)
			{
				Console.WriteLine("FillClaimRecord error: " + ex.Message);
				success = false;
			}//end catch
			return success;
		}//end method:FillClaimRecord

		private void GetRenderingPayToProviderID_SingleProcedure(Patient thePatient, ProcedureContainer procedure, EntityCollection<ProviderRecord> providerRecordList)
		{
			int renderProvOption;
			int payRscOption;

			// This function will try to figure out the appropriate rendering provider and "pay to" id
			// based on the selected procedures and user defaults.
			string renderProvider = string.Empty;
			
			// The rendering option defaults to 0. The patient's primary provider is the starting
			// value, replaced only when the chosen option yields a provider.
			renderProvOption = OptionsProvider.Default.GetOptionValue(OptionKey.DefaultClaimRenderingProvider, 0);
			_claimRecord.RenderProvId = thePatient.PrimaryProvider.ProviderId;

			if(renderProvOption == (int)COptionsClaimsEOBs.EClaimsEOBsRenderingProvider.ClaimsEOBs_ProcedureProvider)
			{
				string renderProviderTmp = _claimRecord.RenderProvId;
				// The procedure's provider is taken only if it is a dentist in providerRecordList.
				// Otherwise renderProvider stays empty, which the pay-to step below checks.
				if(GetProviderOfProcedure(procedure, providerRecordList, ref renderProviderTmp))
				{
					_claimRecord.RenderProvId = renderProviderTmp;
					renderProvider = renderProviderTmp;
				}
			}//end if:[if option to use the procedure provider]
			else if(renderProvOption == (int)COptionsClaimsEOBs.EClaimsEOBsRenderingProvider.ClaimsEOBs_SpecificDefaultProvider)
			{
				string tempProvId = OptionsProvider.Default.GetOptionValue(OptionKey.DefaultClaimRenderingProviderID, string.Empty);
				// An empty configured id leaves the primary provider in place.
				if(tempProvId.Length > 0)
				{
					_claimRecord.RenderProvId = tempProvId;
				}
			}//end else if:[if option to use a specific default provider]
			// Now to get the id for insurance company to pay:
			payRscOption = OptionsProvider.Default.GetOptionValue(OptionKey.DefaultClaimPayToProvider, 1);

			_claimRecord.PayRscId = thePatient.PrimaryProvider.ProviderId;

			if(payRscOption == (int)COptionsClaimsEOBs.EClaimsEOBsPayToProvider.ClaimsEOBs_RenderingProvider)
			{//Using the rendering provider
				// Reuses the procedure provider found above when there is one. Otherwise it
				// repeats the dentist check on the procedure's provider and keeps the primary
				// provider if that fails.
				if(renderProvOption == (int)COptionsClaimsEOBs.EClaimsEOBsRenderingProvider.ClaimsEOBs_ProcedureProvider && renderProvider.Length > 0)
				{//if prov comes from proc, use renderProvider 
					_claimRecord.PayRscId = renderProvider;
				}
				else
				{							  // else get prov from procedure as before (just plain old renderProvider)
					string tempProvId = _claimRecord.PayRscId;
					GetProviderOfProcedure(procedure, providerRecordList, ref tempProvId);
					_claimRecord.PayRscId = tempProvId;
				}
			}//end if:[if payrsc option to use the procedure provider]
			else if(payRscOption == (int)COptionsClaimsEOBs.EClaimsEOBsPayToProvider.ClaimsEOBs_SpecificDefaultProvider)
			{
				string provId = OptionsProvider.Default.GetOptionValue(OptionKey.DefaultClaimPayToProviderID, string.Empty);
				// Only ids longer than one character replace the primary provider, so an empty or
				// single-character value is ignored.
				if(provId.Length > 1)
				{
					_claimRecord.PayRscId = provId;
				}
			}//end else if:[if payrsc option to use a specific default provider]
		}//end method:GetRenderingPayToProviderID

		private bool GetProviderOfProcedure(ProcedureContainer procedure, EntityCollection<ProviderRecord> providerRecordList, ref string provId)
		{
			bool success = false;
			// provId is changed only on success, so callers pass in their current value as the
			// fallback.
			if(IsPrimaryProvider(procedure.ProviderId, providerRecordList))
			{
				provId = procedure.ProviderId;
				success = true;
			}
			return success;
		}//end method:GetProviderOfProcedure

		private bool IsPrimaryProvider(string provId, EntityCollection<ProviderRecord> providerRecordList)
		{
			bool isPrimary = false;
			bool found = false;
			// Stops at the first record whose id matches, using a case-sensitive culture
			// comparison. The result is true only if that record is a dentist, and false when
			// nothing matches or the list is empty.
			foreach(ProviderRecord provider in providerRecordList)
			{
				if(string.Compare(provider.ProviderId, provId) == 0)
				{
					found = true;
					if(provider.ProviderType == EProviderType.Dentist)
					{
						isPrimary = true;
					}
				}//end if:[found] 
				if(found)
				{
					break;
				}//end if: if found terminate the loop.
			}//end foreach:
			return isPrimary;
		}//end method:IsPrimaryProvider

		private bool UpdateClaimWithReportRecInfo(Connection con, RptRecordBuilder theReport)
		{
			bool saveSuccess = true;
			try
			{
				// Links the claim to the saved report and marks it Sent and Printed with today's
				// date before writing it back.
				_claimRecord.RptRecordId		= theReport._reportRec.Rptid;
				_claimRecord.Status				= (byte)EClaimStatus.Sent;
				_claimRecord.SentClaimStatus	= (byte)EClaimSentStatus.Printed;
				_claimRecord.DateSent			= DateTime.Today;
				saveSuccess = _claimRecord.Update(con);
			}//end try
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
                saveSuccess = false;
			}
			return saveSuccess;
		}//end method:UpdateClaimWithReportRecInfo

		public bool CreateReportRecord(Connection con, EntityCollection<DefClaimFormatRecord> definitionRecList, Patient thePatient, short reportType)
		{
			bool saveSuccess = true;
			try
			{
				const int BaseNameIndex				= 12;
				string claimFrmtName				= "";
				string rptDesc						= "Prim. Ins.(";
				// The definition is looked up from the claim format set in FillClaimRecord, so
				// that method must have run first.
				DefClaimFormatRecord defClaimRec	= DefClaimFormatRecord.GetRecordByDefId(_claimRecord.ClaimFmt, definitionRecList);

				// The format name is everything from character 12 onward, so a 20-character
				// description gives the 8 characters at positions 12 to 19. A description shorter
				// than 12 characters makes Substring throw, and the method then returns false.
				int nameLength	= defClaimRec.Description.Length - BaseNameIndex;
				claimFrmtName	= defClaimRec.Description.Substring(BaseNameIndex, nameLength);

				string threeLetters = defClaimRec.Description.Substring(0,8);
				// An empty char array makes TrimEnd strip trailing whitespace from the first 8
				// characters.
				rptDesc += threeLetters.TrimEnd(new char[]{});
				rptDesc += ") ";
				rptDesc += thePatient.Name_LFM;
				rptDesc += "-";
				rptDesc += thePatient.PrimaryDentalInsurance.CompanyName;

				// The description now has the form "Prim. Ins.(<first 8 chars>) <patient
				// name>-<primary insurer name>".
				RptRecordBuilder claimRptRec = new RptRecordBuilder(claimFrmtName, rptDesc);

				claimRptRec._reportRec.Rptstatus			= reportType;
				claimRptRec._dodaRec.Report_Date			= Rallato.PORep.RALLATODateConverter.ToRallatoDate(DateTime.Today);
				claimRptRec._dodaRec.SetPatient_Start("InsrClaim");
				// Date_Start carries the claim id and the start field carries the tag InsrClaim,
				// which ties the report back to this claim.
				claimRptRec._dodaRec.Date_Start				= _claimRecord.ClaimId;
				claimRptRec._dodaRec.Output_Option			= (int)COptionsClaimsEOBs.EClaimsEOBsOutputTo.ClaimsEOBs_Printer;
				saveSuccess = claimRptRec.SaveReportRecord(con);

				if(saveSuccess)
				{
					// The claim is updated only after the report record is saved, because the
					// update needs that record's id.
					saveSuccess = this.UpdateClaimWithReportRecInfo(con, claimRptRec);
				}//end if:[save success]
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
				saveSuccess = false;
			}
			return saveSuccess;
		}//end method:CreateReportRecord

	}//end class:InsuranceClaim
}
