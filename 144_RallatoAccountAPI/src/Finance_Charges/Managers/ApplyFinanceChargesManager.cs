#region Using references

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rallato.AccountAPI.Finance_Charges.Forms;
using Rallato.Common.PartnerComponents;
using Rallato.Common.Patient;
using Rallato.Common.Security;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.PORep.Finance;
using Rallato.Persist.Common;
using Rallato.Common.Progress;
using Rallato.Shared.Legacy;
using Rallato.Common.RecurringTasks;

#endregion

namespace Rallato.AccountAPI.Finance_Charges.Managers {

	/// <summary> This class provides the recurring task to apply the standard yearly finance 
	/// charges to eligible family accounts. </summary>
	public class ApplyFinanceChargesManager : IRecurringTaskRegisterable, IRecurringTaskManager, IAbortableRecurringTaskManager {
        const int ORDER_NOTHING = 0;

        private	LifePulse				_pulseDelegate	= null;
        private	StandardizedLogHandler	_logger			= null;
        private bool					_abortProcess	= false;

        #region IRecurringTaskManager Members

        /// <summary> INHERITED: Get the settings and store to byte array (if user successful). </summary>
        public bool GetRunSettingsString( byte[] lastSettingsData, out byte[] settingsData, out string lineDescription ) {
			bool returnValue = false;
			settingsData = null;
			lineDescription = string.Empty;

			try {
				// On the first run lastSettingsData may not deserialize, and theData is then null
				// when passed to the form.
				ApplyFinanceChargesData theData = ApplyFinanceChargesData.Reconstitute( lastSettingsData );

				settingsData = ApplyFinanceCharges.Launch( theData, out lineDescription );
				// Set described data.
				try {
					// A description built from the stored bytes replaces the one returned by the
					// form. If that fails, the form's text is kept.
					theData = ApplyFinanceChargesData.Reconstitute( settingsData );
					lineDescription = theData.BuildDescriptionString();
				} catch {
				}
				// Null settings mean the user did not accept the form, so the task is not saved.
				if ( settingsData != null ) {
					returnValue = true;
				}
			} catch ( Exception ex ) {
				_logger.LogExceptionError( "Error in GetRunSettingsString for Apply finance Charge", ex );
			}

			return returnValue;
		}

		/// <summary> INHERITED: Processes the recurring task. </summary>
		public bool ProcessTask( byte[] settingsData, AddLogData addLogEntryCallback, LifePulse stillAliveCallback ) {
			bool returnValue = false;
			try {
				if ( settingsData != null ) {
					// Set up the data.
					ApplyFinanceChargesData theData = ApplyFinanceChargesData.Reconstitute( settingsData );

					// The logger and pulse are set per run because the callbacks come with each
					// ProcessTask call.
					_logger = new StandardizedLogHandler( addLogEntryCallback );
					_pulseDelegate = stillAliveCallback;
					this._abortProcess = false;

					returnValue = this.CreateFinanceCharge( theData );

					_pulseDelegate = null;
				}
			} catch ( Exception ex ) {
				_logger.LogExceptionError( "Applying Finance Charge", ex );
			}
			
			return returnValue;
		}
        #endregion
		/// <summary> INHERITED: Validates the user. </summary>
		public bool CheckUserRights() {
			return Password.CheckRights( EPermission.Finance_LateChargeAdd );
		}

		/// <summary> Check if finance charge has been applied on same day before </summary>
		/// <param name="Guarid">Guarid</param>
		/// <param name="con">Connection</param>
		private bool PrevChargeForThisDate( int Guarid, Connection con ) {
			bool eligible = false;
			EntityCollection<PaymentProcRec> FinanceCharges = PaymentProcRec.FinanceByChartStatusAndGuarId( Guarid, con );
			if ( FinanceCharges.Count > 0 ) {
				foreach ( PaymentProcRec rec in FinanceCharges ) {
					if ( rec.Date == DateTime.Today ) {
						eligible = true;
						break;
					}
				}
			}

			return eligible;
		}

		private decimal CalcChargeAmount( FinanceChargeData guarFinanceData, DateTime servertime, ApplyFinanceChargesData data, ref decimal BalanceAmount ) {
			decimal ChargeAmount = 0;
			decimal MinBal = 0;
			decimal MinFC = 0;
			decimal FinChrgPercent = 0;

			// The aged balance is taken first, because a payment agreement below may zero it or
			// cap it.
			BalanceAmount = GetBalanceForPastDueDays( guarFinanceData );
			BalanceAmountifPayAgree( guarFinanceData, servertime, data, ref BalanceAmount, ref MinBal, ref MinFC, ref FinChrgPercent );

			// Compute the finance charge.
			if ( BalanceAmount >= MinBal && BalanceAmount > 0 ) {
				// Worked example: a balance of 500 at the default yearly 2% gives a rate of 0.02 /
				// 12 ≈ 0.001667 and a charge of 0.83. A MinFinance of 1 then raises it to 1.00.
				// Rounding is to cents, with halves rounded away from zero.
				ChargeAmount = ( decimal )Math.Round( ( double )BalanceAmount * ( double )FinChrgPercent, 2, MidpointRounding.AwayFromZero );

				// if minfc set, make sure amount is not less than this.
				if ( ChargeAmount < MinFC ) {
					ChargeAmount = MinFC;
				}
			}

			return ChargeAmount;
		}

		private static void BalanceAmountifPayAgree( FinanceChargeData guarFinanceData, DateTime servertime, ApplyFinanceChargesData data, ref decimal ChargeAmount, ref decimal MinBal, ref decimal MinFC, ref decimal FinChrgPercent ) {
			if ( guarFinanceData.PaymentAgreementRecord != null ) {
				// Skip if first pay from P.A. will not occur on this date.
				if ( servertime < guarFinanceData.PaymentAgreementRecord.FirstPmtDate ) {
					// Before the agreement's first payment date the balance is zeroed, so
					// CalcChargeAmount makes no charge.
					ChargeAmount = 0;
					return;
				}

				// Over-rides.
				MinBal = 0;
				// The agreement rate is only divided by 12, with no division by 100 as with the
				// task setting. The agreement's terms also replace the task's minimum balance and
				// minimum charge.
				FinChrgPercent = guarFinanceData.PaymentAgreementRecord.FinanceCharge / 12; // get the monthly rate.
				MinFC = 0;

				// Make sure charge is not more than balance.
				decimal paRemainder = guarFinanceData.PaymentAgreementRecord.PABalance - guarFinanceData.PaymentsNCharges;
				// The ref named ChargeAmount is the caller's balance. It is capped at what remains
				// on the agreement, PABalance minus PaymentsNCharges.
				if ( ChargeAmount > paRemainder ) {
					ChargeAmount = paRemainder;
				}
			} else {
				MinBal = data.MinBalance;
				FinChrgPercent = ( System.Convert.ToDecimal( data.FinChgPercent ) / 100 );
				if ( data.PercentChgTimeLength == 0 ) {
					FinChrgPercent = FinChrgPercent / 12; // Convert the yearly charge to monthly simple
				}
				MinFC = data.MinFinance;
			}
		}

		private static decimal GetBalanceForPastDueDays( FinanceChargeData guarFinanceData ) {
			decimal BalanceAmount = 0;
			// Get the balance for the desired days past due.
			for ( int currentCharge = guarFinanceData.PastDueDays; currentCharge < 4; currentCharge++ ) {
				if ( currentCharge == 0 ) {
					BalanceAmount += guarFinanceData.Balance.Balance0_30;
				} else if ( currentCharge == 1 ) {
					BalanceAmount += guarFinanceData.Balance.Balance31_60;
				} else if ( currentCharge == 2 ) {
					BalanceAmount += guarFinanceData.Balance.Balance61_90;
				} else if ( currentCharge == 3 ) {
					BalanceAmount += guarFinanceData.Balance.Balance91Plus;
				}
			}
			return BalanceAmount;
		}

		/// <summary>
		/// Removes the potential duplicate finance charge for today before adding to the list.
		/// </summary>
		/// <returns>True on success.</returns>
		private bool DeleteDupsAndAddToChargeDataList( AgingChargeRecord agingRec, ApplyFinanceChargesData theData, ref List<FinanceChargeData> guysToCharge, Connection con ) {
			bool returnValue = true;
			try {
				// The record is logged and skipped, but true is returned so the build goes on with
				// the next guarantor.
				if ( agingRec.GuarGUID == null ) {
					_logger.LogInfo( string.Format( "Invalid aging record : Guarantor id [{0}] skipped.", agingRec.Guarid ) );
				} else {
					PatientBalanceRecord guar = PatientBalanceRecord.GetBalance( agingRec.GuarGUID, con );
					// If min balance not met or total balance zero no charge.  
					if ( guar.TotalBalance > theData.MinBalance ) {
						// Get the charges records for this guarantor that finance charge (dup) was already applied on current date.
						// this is to ensure double finance charge doesnot get applied.
						if ( !this.PrevChargeForThisDate( agingRec.Guarid, con ) ) {
							// With no charge already made today, the guarantor is always added.
							// With SKIP and an existing charge, no branch adds it.
							guysToCharge.Add( new FinanceChargeData( guar, theData.MinDaysPastDue, agingRec.ProviderId ) );
						} else if ( theData.PreviousChargeAction == ApplyFinanceChargesData.PrevFinChargeAction.ADD ) {
							guysToCharge.Add( new FinanceChargeData( guar, theData.MinDaysPastDue, agingRec.ProviderId ) );
						} else if ( theData.PreviousChargeAction == ApplyFinanceChargesData.PrevFinChargeAction.REPLACE ) {
							decimal deletedAmount = 0;

							// First delete any previous finance charges applied for the same day..
							returnValue = this.DeleteDuplicateFinanceCharges( out deletedAmount, agingRec, con );
							// Recompute the balance to have reliable finance charge amounts.
							guar.Balance0_30 -= deletedAmount;
							if ( guar.TotalBalance > 0 ) {
								guysToCharge.Add( new FinanceChargeData( guar, theData.MinDaysPastDue, agingRec.ProviderId ) );
							}
						}
					}
				}
			} catch ( Exception ex ) {
				_logger.LogExceptionError( "There was an error checking to see if a charge should be applied", ex );
				returnValue = false;
			}
			return returnValue;
		}

		private bool CreateFinanceCharge( ApplyFinanceChargesData theData ) {
			bool success = true;
			using ( Connection theDB = Rallato.Persist.Core.Manager.GetNewConnection() ) {
				int chargesApplied = 0;
				// Get a list of guarantors that we will want to assess charges to.
				theDB.Open( true );

				// The build and the inserts share one open transaction on theDB. Any failure or an
				// abort rolls back every charge and every REPLACE deletion.
				List<FinanceChargeData> guysToCharge = BuildFinanceChargeList( theData, ref success, theDB );

				if ( success ) {
					success = ProcessFinanceChargeList( theData, guysToCharge, theDB, ref chargesApplied );
				}

				if ( success && !this._abortProcess ) {
					theDB.Commit();
					this._logger.LogInfo( string.Format( "{0} Charges successfully applied", chargesApplied ) );
				} else {
					success = false;
					theDB.Rollback();
				}
			}
			return success;
		}

		private List<FinanceChargeData> BuildFinanceChargeList( ApplyFinanceChargesData theData, ref bool returnValue, Connection theDB ) {
			int counter = 0;

			// Get the providers.
			string returnValString = GetProviders( theData );

			// Get the billing types.
			string billTypeString = GetBillingTypes( theData );

			// The list of accounts that need to be charged finance charges.
			List<FinanceChargeData> guysToCharge = new List<FinanceChargeData>();

			foreach ( AgingChargeRecord theRec in AgingChargeRecord.ExecuteSelectforAging( theDB, billTypeString, returnValString ) ) {
				// Check to see if we are to abort.
				if ( this._abortProcess ) {
					this._logger.LogError( "Applying Charges was aborted." );
					returnValue = false;
					break;
				}

				// To keep a responsive UI.
				if ( counter++ % 101 == 0 ) {
					if ( this._pulseDelegate != null ) {
						this._pulseDelegate();
					}
				}

				// Skip if Inactive pat.
				if ( theRec.Status == EPatientStatus.Inactive ) {
					continue;
				}

				// Remove the duplicate finance charge for today before adding to the list.
				if ( !DeleteDupsAndAddToChargeDataList( theRec, theData, ref guysToCharge, theDB ) ) {
					returnValue = false;
					break;
				}
			}
			return guysToCharge;
		}

		private bool ProcessFinanceChargeList( ApplyFinanceChargesData theData, List<FinanceChargeData> theList, Connection theDB, ref int chargesApplied ) {
			bool returnValue = true;

			// Get the server time.
			DateTime dtServerTime = theDB.GetServerTime().Date;

			// Create the finance charges
			foreach ( FinanceChargeData theGuy in theList ) {
				decimal BalanceAmount = 0;

				// Compute the charge
				decimal ChargeAmount = CalcChargeAmount( theGuy, dtServerTime, theData, ref BalanceAmount );
				// A zero charge covers balances under the minimum, zero balances and agreements
				// not yet started. Nothing is written for these.
				if ( ChargeAmount != 0 ) {
					if ( theData.SkipAccWithoutStandingClaim ) {
						// The claim check uses the balance from CalcChargeAmount, after any
						// agreement cap.
						if ( SkipIfPendingClaimsQualify( theDB, theGuy.PatientId, theData.PatPortionLessthanAmt,
							BalanceAmount ) ) {
							continue;
						}
					}

					// Load the connection and write the charge.
					ChargesRecord newCharge = new ChargesRecord() {
						Patid = theGuy.Balance.PatientId,
						ChargeId = theGuy.PatientId,
						GuarantorId = theGuy.Balance.PatientId,
						PatientId = theGuy.Balance.PatientId,
						ChargeDate = dtServerTime,
						ChargeClass = EProcLogClass.FinanceCharge,
						Order = ORDER_NOTHING,
						Chart_Status = EChartStatus.Financial,
						History = false,
						Amount = ChargeAmount,
						ProviderId = theGuy.ProvID
					};

					// On failure the loop stops. The transaction is then rolled back by
					// CreateFinanceCharge, so chargesApplied is not reported.
					returnValue = newCharge.Insert( theDB );
					chargesApplied++;
				}

				if ( !returnValue ) {
					_logger.LogError( string.Format( "Unable to save charge record for GuarId:{0} Amount:{1}", theGuy.PatientId, ChargeAmount ) );
					break;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Deletes any possible duplicate finance charge applied for the guarantor for the current day.
		/// <para>Fetches all of the finance charges for a guarantor and then checks if any of those were applied for current date.</para>
		/// </summary>
		/// <param name="amountDeleted">Return the amount deleted to the caller for computing the finance amount.</param>
		private bool DeleteDuplicateFinanceCharges( out decimal amountDeleted, AgingChargeRecord guy, Connection con ) {
			// Init the data.
			bool success = true;
			amountDeleted = 0;

			// Get the charge records for the family.
			EntityCollection<ChargesRecord> chargeRecords = ChargesRecord.LoadFinanceAndLateCharges_ByPatId( con, guy.Guarid );
			// Only FIN class charges dated today are deleted, even though late charges are loaded
			// too.
			if ( chargeRecords.Count > 0 ) {
				// Check for same day finance charges (yearly finance charges, late fees and payment agreement finance charges.)
				foreach ( ChargesRecord charge in chargeRecords.Where( rec => rec.ChargeDate == DateTime.Today && rec.ChargeClass == EProcLogClass.FinanceCharge ) ) {
					amountDeleted += charge.Amount;
					success &= charge.Delete( con );
					_logger.AddLog( ELogLevel.InfoDetail, string.Format( "Duplicate Finance Charge Deleted for guarid = {0} amount = {1}", guy.Guarid, charge.Amount ) );
				}
			}
			return success;
		}

		private static string GetProviders( ApplyFinanceChargesData theData ) {
			// If the parameters contain all providers.
			const char SEPERATOR = ',';
			string returnValue = string.Empty;
			// An empty ProvidersString splits to one empty entry, which becomes the "<ALL>" value
			// passed to the aging query.
			string[] providers = theData.ProvidersString.Split( SEPERATOR );

			if ( string.IsNullOrEmpty( providers[ 0 ] ) ) {
				providers[0] = "<ALL>";
			}
			// Check if the request is for all providers.
			if ( providers[0] == "<ALL>" ) {
				return providers[0];
			} else {
				// iterate and get the provider ids.
				foreach ( string prov in providers ) {
					if ( returnValue == string.Empty ) {
						// Each entry's first four characters are quoted, with single quotes
						// doubled, and joined as "'AB12', 'CD34'".
						returnValue = "'" + prov.Substring( 0, 4 ).Replace( "'", "''" ) + "'";
					} else {
						returnValue = returnValue + ", '" + prov.Substring( 0, 4 ).Replace( "'", "''" ) + "'";
					}
				}
			}
			return returnValue;
		}

		private static string GetBillingTypes( ApplyFinanceChargesData theData ) {
			string returnValString = string.Empty;

			// Form a parameter string.
			foreach ( byte b in theData.BillTypesList ) {
				// For example, types 3, 5 and 7 give "3,5,7". An empty list gives an empty string.
				returnValString = returnValString.Length == 0 ? b.ToString() : string.Format( "{0},{1}", returnValString, b );
			}

			return returnValString;
		}

		/// <summary> Skip the account if there is a pending claim with pat portion above minimum </summary>
		public bool SkipIfPendingClaimsQualify( Connection con, int guarId, decimal minAmount, decimal BalanceAmount ) {
			// IFNULL makes the sum -1 when the guarantor has no matching claims.
			decimal patientPortion = ( decimal )con.ExecuteSQLScalarQuery( "SELECT IFNULL( SUM( Est), -1 ) " +
				"FROM admin.Claim " +
				"WHERE guarid = " + guarId.ToString() + " AND status != 2 AND claimType = 2" );
			// in case of -1 meaning no pending claims, the balance amount can never go less.
			bool claimExists = ( int )con.ExecuteSQLScalarQuery( "SELECT count(*) " +
					"FROM admin.Claim " +
					"WHERE guarid = " + guarId.ToString() + " AND status != 2 AND claimType = 2" ) > 0;
			// Recompute actual patient balance without insurance claims.
            decimal actualPatBalance = BalanceAmount - patientPortion;
            // A remainder of exactly -1 is replaced by minAmount + 1, so it cannot fall below
            // minAmount.
            if ( actualPatBalance == -1 ) {
                actualPatBalance = minAmount + 1;
            }
			bool skip = false;
            // The account is skipped only when a matching claim exists and the balance left after
            // the claim estimates is below minAmount.
            if ( claimExists && ( actualPatBalance < minAmount ) ) {
				skip = true;
			}
			if ( skip ) {
				_logger.AddLog( ELogLevel.InfoDetail, string.Format( "Skipped because of qualified pending claim : {0} [patient portion = {1}", guarId, actualPatBalance ) );
			}
			return skip;
		}

		/// <summary> INHERITED: Used by consumer of this interface to request an abort of the long running process. </summary>
		public void AbortHandler( object sender, EventArgs e ) {
			// Implement abortable.
			this._abortProcess = true;
		}

		#region IRecurringTaskRegisterable Members

		/// <summary> INHERITED: Title of the recurring task. </summary>
		public string Title {
			get {
                return "Apply Finance Charges";
            }
		}

		/// <summary> INHERITED: Unique identifier for this object PartnerComponents CSV.IDs </summary>
		public string GUID {
			get {
                // This value identifies the task and must stay constant across builds.
                return "F3EECA16-5137-4CFC-98BB-DABA578B620E";
			}
		}

		/// <summary> INHERITED: Bitmap that represents this task. </summary>
		public System.Drawing.Bitmap IconImage {
			get {
                return Rallato.AccountAPI.Properties.Resources.Finance_Charges_32;
            }
		}

		/// <summary> INHERITED: Description of this recurring task. </summary>
		public string Description {
			get {
                return "Schedule to apply finance charge";
            }
		}

		/// <summary> INHERITED: Category that the recurring task belongs to. </summary>
		public string Category {
            get { 
                return "Ledger Tasks"; 
            }
		}

		/// <summary> INHERITED: The version of the object 1, 2, etc. </summary>
		public decimal Version {
			get {
                return 1; 
            }
		}

		/// <summary> INHERITED: The priority of the recurring task. </summary>
		public Int16 Priority {
			get {
                return 2;
             }
		}

		#endregion
	} // Class
} // Namespace
