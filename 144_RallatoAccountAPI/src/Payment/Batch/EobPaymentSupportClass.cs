/*
 * Turns an EOB claim's procedure lines into a per-line insurance payment list, then answers
 * payment and allowed amount lookups from it by procedure code. The constructor loads the claim's
 * procedures twice. One copy, sorted by EOBClaimProcOrder, is a pool that matching uses up. The
 * other is walked to decide what each line adds to the list. A line with a second procedure code
 * is merged with a zero-charge line of the same code into one entry under the second code.
 * GetEOB_PaymentAmount removes the entry it returns, so for a given code, ask for the allowed
 * amount first to read both from the same line.
 */
using System;
using System.Collections.Generic;
using Rallato.POAssist.EOB;
using AccountAPI.Data;

namespace Rallato.AccountAPI.Payment.Batch
{
	public class EobPaymentSupportClass  
	{
		/// <summary>
		/// Built once in the constructor. GetEOB_PaymentAmount shrinks it and ClearMemory empties
		/// it; after that, both lookups find nothing.
		/// </summary>
		private readonly List<EOBClaimProc> _eobInsPaymentList;

		public EobPaymentSupportClass(ClaimData claimData)
		{
			List<EOBClaimProc> copyOfPaymentList =  createCopyOfEOB_insPaymentList( claimData);
			// Sorting by EOBClaimProcOrder means every match below takes the lowest-order line
			// among lines with the same code.
			copyOfPaymentList.Sort( delegate( EOBClaimProc a, EOBClaimProc b)
			{
				return a.EOBClaimProcOrder.CompareTo( b.EOBClaimProcOrder);
			});

			_eobInsPaymentList = createEOB_insPaymentList( claimData, copyOfPaymentList);
		}

		public void ClearMemory()
		{
			_eobInsPaymentList.Clear();
		}
		private List<EOBClaimProc> createCopyOfEOB_insPaymentList( ClaimData claimData)
		{
			List<EOBClaimProc> copyOfPaymentList = new List<EOBClaimProc>();

			EOBClaim eobClaim = new EOBClaim( claimData.EOBClaimID);
			foreach( EOBClaimProc eobClaimProc in eobClaim.Procedures)
			{
				copyOfPaymentList.Add( eobClaimProc);
			}

			return copyOfPaymentList;
		}
		/// <summary>
		/// Walks the claim's procedures in their loaded order. Each removal from copyOfPaymentList
		/// stops one pool line from matching two procedures. A line with no second code and a
		/// charge of zero or less adds nothing. Any exception is written to the console, and the
		/// entries built up to that point are returned.
		/// </summary>
		private List<EOBClaimProc> createEOB_insPaymentList( ClaimData claimData, List<EOBClaimProc> copyOfPaymentList)
		{
			List<EOBClaimProc> claimPaymentList = new List<EOBClaimProc>();

			try
			{
				EOBClaim eobClaim = new EOBClaim( claimData.EOBClaimID);
				foreach( EOBClaimProc submittedPayment in eobClaim.Procedures)
				{
					if( (submittedPayment.EOBProcCode2 == null || submittedPayment.EOBProcCode2.Length < 1) && 
						submittedPayment.ProcCharge > 0.0m)
					{
						//Add claim procedure straight if the specific procedure has no down grade or upgrade and has charge
						claimPaymentList.Add( submittedPayment);
						foreach( EOBClaimProc claimPayment in copyOfPaymentList)
						{
							//Remove the added procedure from copy list so that it can be further used for other matching checks
							if( String.Compare( submittedPayment.EOBProcCode, claimPayment.EOBProcCode) == 0)
							{
								// Breaking right after Remove stops the foreach from going on over
								// the changed list.
								copyOfPaymentList.Remove( claimPayment);
								break;
							}
						}
					}
					else if( submittedPayment.EOBProcCode2 != null && submittedPayment.EOBProcCode2.Length > 0)
					{
						bool bPrimaryPaymentFound = false;
						foreach( EOBClaimProc downGradedPayment in copyOfPaymentList)
						{
							// Example: a line with code X, second code Y and charge 900 finds pool
							// line X with charge 0, payment 400 and allowed 500. The new entry is
							// Y with charge 900, payment 400 and allowed 500.
							if( String.Compare( submittedPayment.EOBProcCode, downGradedPayment.EOBProcCode) == 0 && 
								downGradedPayment.ProcCharge == 0.0m)
							{
								EOBClaimProc newClaimProc = CreateNewClaimProc( submittedPayment, downGradedPayment);
								claimPaymentList.Add( newClaimProc);

								copyOfPaymentList.Remove( downGradedPayment);
								bPrimaryPaymentFound = true;
								break;
							}
						}
						if( bPrimaryPaymentFound)
						{
							// The pool normally still holds the submitted line itself, because
							// both lists come from the same claim. Removing the same-code,
							// same-charge line keeps it from matching a later procedure.
							foreach( EOBClaimProc claimPayment in copyOfPaymentList)
							{
								if( String.Compare( submittedPayment.EOBProcCode, claimPayment.EOBProcCode) == 0 && 
									claimPayment.ProcCharge == submittedPayment.ProcCharge)
								{
									copyOfPaymentList.Remove( claimPayment);
									break;
								}
							}
						}
					}
				}
				
			}
			catch( Exception e)
			{
				Console.WriteLine( e.Message);
			}

			return claimPaymentList;
		}
		/// <summary>
		/// Code, adjustment flag and charge come from the line that carries the second code.
		/// Payment and allowed amounts come from the zero-charge line.
		/// </summary>
		private EOBClaimProc CreateNewClaimProc( EOBClaimProc submittedPayment, EOBClaimProc downGradedPayment)
		{
			EOBClaimProc newClaimProc = new EOBClaimProc();

			newClaimProc.EOBProcCode = submittedPayment.EOBProcCode2;
			newClaimProc.ProcAdjFlag = submittedPayment.ProcAdjFlag;
			newClaimProc.ProcCharge = submittedPayment.ProcCharge;
			newClaimProc.ProcPmtAmt = downGradedPayment.ProcPmtAmt;
			newClaimProc.EOBAllowedAmount = downGradedPayment.EOBAllowedAmount;

            return newClaimProc;
		}

		public bool GetEOB_PaymentAmount( out decimal paymentAmount, string procCode)
		{
			bool bFound = false;
			paymentAmount = 0.0m;

			try
			{
                foreach ( EOBClaimProc claimPayment in _eobInsPaymentList)
                {
                    // Compares at most the first five characters, ignoring case, so "abcde1"
                    // matches "ABCDE". The first match in list order wins and is removed, so
                    // repeated calls with one code return successive lines.
                    if ( String.Compare( claimPayment.EOBProcCode, 0, procCode, 0, 5, true) == 0)
                    {
                        bFound = true;
                        paymentAmount = claimPayment.ProcPmtAmt;
                        _eobInsPaymentList.Remove( claimPayment);
                        break;
                    }
                }
			}
			catch( Exception e)
			{
				Console.WriteLine( e.Message);
			}

			return bFound;
		}

		public decimal? GetEOB_AllowedAmount( string procCode)
		{
            decimal? allowedAmount;

			allowedAmount = null;

			try
			{
                // Leaves the list unchanged. Returns null both when no line matches and when the
                // first match holds -1.
                foreach ( EOBClaimProc claimPayment in _eobInsPaymentList)
                {
                    if ( String.Compare( claimPayment.EOBProcCode, 0, procCode, 0, 5, true) == 0)
                    {
                        if ( claimPayment.EOBAllowedAmount == -1)
                        {
                            //-1 has been used to represent missing allowed amount
                            break;
                        }
                        allowedAmount = claimPayment.EOBAllowedAmount;
                        break;
                    }
                }
			}
			catch( Exception e)
			{
				Console.WriteLine( e.Message);
			}
            return allowedAmount;
		}
	}
}
