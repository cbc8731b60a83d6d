/*
 * Builds one electronic billing statement per call to Update, which first decides whether the
 * patient should get a statement at all and then fills in the statement's content. The name range,
 * aging buckets and minimum balance are checked before any data is loaded. The build steps then
 * run in a fixed order, because later steps read values that earlier steps wrote: line items,
 * footer, insurance estimate, patient amount, the default due amount and date, agreement and plan
 * overrides, and the guarantor note. After the build, pending-claim rules can still skip the
 * statement, and delivery flags are cleared when address, birth date or email fail validation. Two
 * insurance estimates are cached in instance fields and reset for each statement.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Pelnero.BillingStatements.Entities;
using Pelnero.BillingStatements.Entities.Daos;
using Pelnero.BillingStatements.Entities.Requests;
using Pelnero.BillingStatements.Entities.Responses;
using Pelnero.Common.Entities;
using Rallato.Common.Patient;
using Rallato.Persist.Common;
using FeatuerFlipperHelper;
using Brivino.Logging;

#endregion

namespace Pelnero.BillingStatements
{
    /// <summary>
    /// Keeps per-statement state in the two estimate fields, so each Update call must run to
    /// completion before the next statement is started on the same instance.
    /// </summary>
    public class ElectronicStatementUseCase : IElectronicStatementUseCase
    {
        private readonly ILog log = Logging.MakeLogger(typeof(ElectronicStatementUseCase));
        /// <summary>
        /// Bit flags that ParseDetailsFooter ORs together and GetStatementDetailsFooter tests; they
        /// differ from the InsuranceBilledFlag values 1 and 2 that they are set from.
        /// </summary>
        private readonly int dentalBilled = 1;
        private readonly int medicalBilled = 16;
        private readonly Regex validEmailRegex = new Regex(@"^([a-zA-Z0-9_\-\.\+]+)@([a-zA-Z0-9_\-\.]+)\.([a-zA-Z]{2,5})$");

        private readonly ILineItemsDao lineItemsDao;
        private readonly IGuarantorNoteDao guarantorNoteDao;
        private readonly IPaymentAgreementDao paymentAgreementDao;
        private readonly IClaimsDao claimsDao;
        private readonly IInsuranceEstimator insuranceEstimator;
        private readonly IFuturePaymentPlanDao futurePaymentPlanDao;
        private readonly IDunningMessageService dunningMessageService;
        /// <summary>
        /// Lazy caches for the two estimator results, filled on first use and cleared by
        /// InitializeForNewStatement, so the estimator is called at most once per flavour per
        /// statement.
        /// </summary>
        private decimal? insuranceEstimateWithoutPatientPortion;
        private decimal? insuranceEstimateWithPatientPortion;

        public ElectronicStatementUseCase(ILineItemsDao lineItemsDao,
                                          IGuarantorNoteDao guarantorNoteDao,
                                          IPaymentAgreementDao paymentAgreementDao,
                                          IClaimsDao claimsDao,
                                          IInsuranceEstimator insuranceEstimator,
                                          IFuturePaymentPlanDao futurePaymentPlanDao,
                                          IDunningMessageService dunningMessageService)
        {
            this.paymentAgreementDao = paymentAgreementDao;
            this.claimsDao = claimsDao;
            this.insuranceEstimator = insuranceEstimator;
            this.futurePaymentPlanDao = futurePaymentPlanDao;
            this.dunningMessageService = dunningMessageService;
            this.lineItemsDao  = lineItemsDao;
            this.guarantorNoteDao = guarantorNoteDao;
        }

        public ElectronicStatementUpdateResponse Update(UpdateBillingStatementRequest updateRequest)
        {
            // Passes a null connection through to every DAO and service call made during the
            // update.
            return Update(updateRequest, null);
        }

        /// <summary>
        /// Returns Skip when a filter rejects the patient, Error when any step throws, and Success
        /// otherwise; the statement object in the request is filled in place.
        /// </summary>
        public ElectronicStatementUpdateResponse Update(UpdateBillingStatementRequest updateRequest, IConnection connection)
        {
            var billingStatement = updateRequest.BillingStatement;

            try
            {
                // The name, aging and minimum-balance filters run before any DAO call, so skipped
                // patients cost no loading.
                if (!IsPatientNameWithinValidRange(updateRequest))
                {
                    return SkipResponse();
                }

                // Aging is adjusted for credit before the range and minimum checks, because both
                // of them read the adjusted buckets.
                UpdateAging(billingStatement);
                if (AgingBalanceIsNotInRange(billingStatement, updateRequest))
                {
                    return SkipResponse();
                }

                if (AmountDueIsLessThanMinimumBalance(billingStatement, updateRequest))
                {
                    return SkipResponse();
                }

                // Clears the cached estimates so values from the previous patient are not reused.
                InitializeForNewStatement();

                BuildStatementMessage(updateRequest, billingStatement);
                BuildLineItems(updateRequest, billingStatement, connection);
                BuildDetailsFooter(billingStatement);
                // The estimate must be set before BuildTotalPatientAmount subtracts it, and the
                // patient amount before BuildDefaultPaymentDueDateAndAmount copies it into
                // PaymentDueNow; the agreement and plan step then overrides that default.
                BuildTotalInsuranceEstimate(updateRequest, billingStatement);
                BuildTotalPatientAmount(billingStatement);
                BuildDefaultPaymentDueDateAndAmount(updateRequest, billingStatement);
                BuildForPaymentAgreementAndPaymentPlans(updateRequest, connection, billingStatement);
                BuildGuarantorNote(billingStatement, connection);

                // Runs after the due amount is built because one of the checks caps PaymentDueNow
                // and skips when the capped value is negative or zero.
                if (SkipStatementsForClaimsPendingOrExcludeEstimates(updateRequest, billingStatement, connection))
                {
                    return SkipResponse();
                }

                // Runs last among the amount steps, so it overrides every PaymentDueNow value set
                // above when the flag is on.
                if (FeatureFlipperHelper.IsFeatureEnabled("PleasePayUsesBalance"))
                {
                    UpdateFinalPleasePayAmount(updateRequest, billingStatement);
                }

                var response = ValidateStatement(billingStatement);
                if (response.Type == StatementUpdateResponse.Error)
                {
                    return response;
                }

                log.Trace($"Billing statements updated successfully [{updateRequest.BillingStatement.PatientId}].");
                return SuccessResponse();
            }
            catch (Exception e)
            {
                log.Error($"Error updating billing statements [PatientId:{updateRequest.BillingStatement.PatientId}].", e);
                // Uses the statement captured before the try block, so the error message can still
                // name the patient.
                return BuildExceptionErrorResponse(billingStatement);
            }
        }

        /// <summary>
        /// Sums the four aging buckets after UpdateAging has run, so any leftover credit already
        /// sits in the 0-30 bucket.
        /// </summary>
        private bool AmountDueIsLessThanMinimumBalance(BillingStatement billingStatement, UpdateBillingStatementRequest updateRequest)
        {
            var totalBalance = billingStatement.Balance0to30Days + billingStatement.Balance31to60Days + billingStatement.Balance61to90Days + billingStatement.BalanceOver90Days;

            // Credit balances are skipped outright unless the request asks to print them.
            if (!updateRequest.PrintCreditBalances && totalBalance < 0) return true;

            // With a minimum of 10, a total of 5 or 0 is skipped and a total of 10 or more is
            // kept; a negative total that got past the line above is never skipped here.
            return totalBalance == 0 && updateRequest.MinimumBalanceToBill > 0 ||
                   totalBalance > 0 && totalBalance < updateRequest.MinimumBalanceToBill;
        }

        /// <summary>
        /// Only the first enabled flag counts, in the order 30, 60, 90; with DoAgingGreaterThan60
        /// set, the statement is skipped when both the 61-90 and over-90 buckets are zero or
        /// negative.
        /// </summary>
        private bool AgingBalanceIsNotInRange(BillingStatement billingStatement, UpdateBillingStatementRequest updateRequest)
        {
            if (updateRequest.DoAgingGreaterThan30)
            {
                return billingStatement.Balance31to60Days <= 0 && billingStatement.Balance61to90Days <= 0 && billingStatement.BalanceOver90Days <= 0;
            }
            if (updateRequest.DoAgingGreaterThan60)
            {
                return billingStatement.Balance61to90Days <= 0 && billingStatement.BalanceOver90Days <= 0;
            }
            if (updateRequest.DoAgingGreaterThan90)
            {
                return billingStatement.BalanceOver90Days <= 0;
            }
            return false;
        }

        /// <summary>
        /// Attaches the guarantor note only when its stored date is on or after the report date;
        /// otherwise the note stays empty.
        /// </summary>
        private void BuildGuarantorNote(BillingStatement billingStatement, IConnection connection)
        {
            billingStatement.GuarantorNote = string.Empty;

            var lastGuarantorNoteDate = guarantorNoteDao.LoadGuarantorNoteDate(billingStatement.PatientId, connection);

            // A blank date, or one that DateTime.Parse cannot read, leaves the note empty instead
            // of failing the whole statement.
            if(!string.IsNullOrWhiteSpace(lastGuarantorNoteDate))
            {
                try
                {
                    var gDate = DateTime.Parse(lastGuarantorNoteDate);
                    if(gDate >= billingStatement.ReportDate)
                    {
                        billingStatement.GuarantorNote = guarantorNoteDao.LoadGuarantorNote(billingStatement.PatientId, connection);
                    }
                }
                catch(Exception)
                {

                }
            }
        }

        private void InitializeForNewStatement()
        {
            insuranceEstimateWithoutPatientPortion = null;
            insuranceEstimateWithPatientPortion = null;
        }

        private static ElectronicStatementUpdateResponse SuccessResponse()
        {
            return new ElectronicStatementUpdateResponse
            {
                Type = StatementUpdateResponse.Success
            };
        }

        private static ElectronicStatementUpdateResponse SkipResponse()
        {
            return new ElectronicStatementUpdateResponse
            {
                Type = StatementUpdateResponse.Skip
            };
        }

        /// <summary>
        /// Puts the patient's first and last name and PatientId in the message, so the caller can
        /// report which statement failed.
        /// </summary>
        private static ElectronicStatementUpdateResponse BuildExceptionErrorResponse(BillingStatement statement)
        {
            return new ElectronicStatementUpdateResponse
            {
                Type = StatementUpdateResponse.Error,
                ErrorMessage = "Error updating billing statements [" + statement.FirstName + " " + statement.LastName + ":" + $"{statement.PatientId}].",
            };
        }

        /// <summary>
        /// CheckForErrors only clears delivery flags and blanks the email, so this returns a
        /// Success response whatever it finds.
        /// </summary>
        public ElectronicStatementUpdateResponse ValidateStatement(BillingStatement billingStatement)
        {
            CheckForErrors(billingStatement);

            return new ElectronicStatementUpdateResponse
            {
                Type = StatementUpdateResponse.Success
            };
        }

        /// <summary>
        /// A missing or malformed address field stops both mail and electronic delivery, while a
        /// missing birth date or a bad email stops only electronic delivery.
        /// </summary>
        private void CheckForErrors(BillingStatement billingStatement)
        {
            if (string.IsNullOrWhiteSpace(billingStatement.Address?.Line1))
            {
                log.Error($@"Missing Address Line 1 for {billingStatement.FirstName} {billingStatement.LastName}");
                billingStatement.SendByMail = billingStatement.SendElectronically = false;
            }

            if (string.IsNullOrWhiteSpace(billingStatement.Address?.City))
            {
                log.Error($@"Missing Address City for {billingStatement.FirstName} {billingStatement.LastName}");
                billingStatement.SendByMail = billingStatement.SendElectronically = false;
            }

            if (string.IsNullOrWhiteSpace(billingStatement.Address?.State))
            {
                log.Error($@"Missing Address State for {billingStatement.FirstName} {billingStatement.LastName}");
                billingStatement.SendByMail = billingStatement.SendElectronically = false;
            }

            if (string.IsNullOrWhiteSpace(billingStatement.Address?.Zip))
            {
                log.Error($@"Missing Address Zip for {billingStatement.FirstName} {billingStatement.LastName}");
                billingStatement.SendByMail = billingStatement.SendElectronically = false;
            }
            else if(!billingStatement.Address.Zip.IsValidZip())
            {
                log.Error($@"Address Zip ({billingStatement.Address?.Zip}) format is not known for {billingStatement.FirstName} {billingStatement.LastName}");
                billingStatement.SendByMail = billingStatement.SendElectronically = false;
            }    
                       
            // DateTime.MinValue is treated as "no birth date recorded".
            if (billingStatement.DateOfBirth == DateTime.MinValue)
            {
                billingStatement.SendElectronically = false;
                log.Info($@"Missing Date of birth for {billingStatement.FirstName} {billingStatement.LastName}");
            }

            // A failing email is also blanked, so no invalid address is carried on the statement.
            if (string.IsNullOrWhiteSpace(billingStatement.Email) || !validEmailRegex.IsMatch(billingStatement.Email))
            {
                billingStatement.SendElectronically = false;
                billingStatement.Email = string.Empty;
                log.Info($@"Invalid patient email address for {billingStatement.FirstName} {billingStatement.LastName}");
            }

        }

        /// <summary>
        /// Strips every non-digit first, so "12345-6789" counts 9 digits and passes, while "1234"
        /// fails.
        /// </summary>
        private bool IsZipFormattedCorrectly(string zip)
        {
            var zip5 = new string(zip.Where(char.IsDigit).ToArray());
            //5 integers 12345
            //9 integers 123456789;
            return zip5.Count() == 5 || zip5.Count() == 9;
        }



        private void BuildDetailsFooter(BillingStatement billingStatement)
        {
            billingStatement.StatementDetailsFooter = GetStatementDetailsFooter(billingStatement.LineItemGroups);
        }

        /// <summary>
        /// When neither due amount nor due date is printed, only the dunning message is built, with
        /// no agreement passed to the service.
        /// </summary>
        private void BuildForPaymentAgreementAndPaymentPlans(UpdateBillingStatementRequest updateRequest, IConnection connection, BillingStatement billingStatement)
        {

            if (updateRequest.PrintPaymentPlanAmtOrMinPayment || updateRequest.PrintDueDate)
            {
                PaymentAgreementAndPaymentPlans(updateRequest,  billingStatement, updateRequest.PrintPaymentPlanAmtOrMinPayment, connection);
            }
            else
            {
                billingStatement.DunningMessage = dunningMessageService.GetDunningMessage(billingStatement, connection);
            }
        }

        /// <summary>
        /// The claim-pending test runs first; because of short-circuit evaluation, the
        /// PaymentDueNow cap in the second test is applied only when the first test does not skip.
        /// </summary>
        private bool SkipStatementsForClaimsPendingOrExcludeEstimates(UpdateBillingStatementRequest updateRequest, BillingStatement billingStatement, IConnection connection)
        {

            return SkipAccountsWithClaimPending(updateRequest, billingStatement) || SkipIfHasExcludesEstimatesPatientPortionIfClaimsPendingOrPaymentDueAmountIsNegative(updateRequest, billingStatement,connection);
        }

        /// <summary>
        /// Active only when the request asks to skip accounts with claims pending, and never when
        /// partially paid claims are included and every claim on the statement is partially paid.
        /// </summary>
        private bool SkipAccountsWithClaimPending(UpdateBillingStatementRequest updateRequest, BillingStatement billingStatement)
        {

            if (!updateRequest.SkipAccountsWithClaimPending)
            {
                return false;
            }

            if (AllClaimsPartiallyPaid(updateRequest, billingStatement))
            {
                return false;
            }


            // The patient's share once expected insurance is taken off the total, e.g. 100 total
            // minus 90 estimate gives 10.
            var totalDueWithoutEstimate = billingStatement.Total - billingStatement.TotalInsuranceEstimate;



            // && binds tighter than ||: with a minimum portion of 25 and a share of 10, the
            // statement is skipped if the estimate is positive, or if it is zero and the estimator
            // reports outstanding medical claims.
            bool hasClaimPending = updateRequest.MinPatientPortion > totalDueWithoutEstimate &&
                                   (billingStatement.TotalInsuranceEstimate == 0 &&
                                   insuranceEstimator.HasOutstandingMedicalClaims ||
                                   billingStatement.TotalInsuranceEstimate > 0);
            return hasClaimPending;

        }

        private static bool AllClaimsPartiallyPaid(UpdateBillingStatementRequest updateRequest, BillingStatement billingStatement)
        {
            return updateRequest.IncludePartiallyPaid && billingStatement.AllClaimsPartiallyPaid;
        }

        /// <summary>
        /// Calls the estimator with true, the flavour used when the patient portion is excluded for
        /// pending claims.
        /// </summary>
        private decimal GetInsuranceEstimateWithoutPatientPortion(int patientId)
        {
            if (!insuranceEstimateWithoutPatientPortion.HasValue)
            {
                insuranceEstimateWithoutPatientPortion = insuranceEstimator.GetInsuranceEstimate(patientId, true);
            }

            return insuranceEstimateWithoutPatientPortion.Value;
        }

        private decimal GetInsuranceEstimateWithPatientPortion(int patientId)
        {
            if (!insuranceEstimateWithPatientPortion.HasValue)
            {
                insuranceEstimateWithPatientPortion = insuranceEstimator.GetInsuranceEstimate(patientId, false);
            }
            return insuranceEstimateWithPatientPortion.Value;
        }

        /// <summary>
        /// The request flag picks which cached estimate flavour becomes the statement's total
        /// estimate.
        /// </summary>
        private void BuildTotalInsuranceEstimate(UpdateBillingStatementRequest updateRequest, BillingStatement billingStatement)
        {
            billingStatement.TotalInsuranceEstimate = GetInsuranceEstimate(billingStatement.PatientId, updateRequest.ExcludeEstPatPortionForClaimsPending);
        }

        private decimal GetInsuranceEstimate(int patientId, bool excludeEstPatPortionForClaimsPending)
        {
            if (!excludeEstPatPortionForClaimsPending)
            {
                return GetInsuranceEstimateWithPatientPortion(patientId);
            }
            return GetInsuranceEstimateWithoutPatientPortion(patientId);
        }

        /// <summary>
        /// Sets the baseline due amount and date that the agreement and plan step may later
        /// override; the date is formatted as yyyy-MM-dd.
        /// </summary>
        private static void BuildDefaultPaymentDueDateAndAmount(UpdateBillingStatementRequest updateRequest, BillingStatement billingStatement)
        {
            billingStatement.PaymentDueNow = billingStatement.TotalPatientAmount;
            if (updateRequest.PrintDueDate)
            {
                billingStatement.PaymentDueDate = updateRequest.PaymentDueDate.ToString(@"yyyy-MM-dd");
            }
            else
            {
                 PrintEmptyDueDate(billingStatement);
            }
        }

        /// <summary>
        /// Applies only when the request prints the plan amount or minimum payment and also
        /// excludes the estimated patient portion for pending claims.
        /// </summary>
        private bool SkipIfHasExcludesEstimatesPatientPortionIfClaimsPendingOrPaymentDueAmountIsNegative(UpdateBillingStatementRequest updateRequest, BillingStatement billingStatement, IConnection connection)
        {
            if (!updateRequest.PrintPaymentPlanAmtOrMinPayment)
            {
                return false;
            }

            if (!updateRequest.ExcludeEstPatPortionForClaimsPending)
            {
                return false;
            }

            // The total minus what the estimator reports as pending billed, e.g. 200 total with
            // 150 pending gives 50.
            var totalDueMinusPendingAmounts = billingStatement.Total - insuranceEstimator.PendingBilled;

            // Caps the due amount even when the statement is not skipped: with PaymentDueNow 120
            // and a remainder of 50, the amount becomes 50.
            billingStatement.PaymentDueNow = Math.Min(billingStatement.PaymentDueNow, totalDueMinusPendingAmounts);
            if (billingStatement.PaymentDueNow < 0)
            {
                return true;
            }
            else if (billingStatement.PaymentDueNow == 0)
            {
                // A zero amount due is skipped only when the claims DAO reports pending claims for
                // this patient id.
                if (HasPendingClaims(billingStatement.PatientId, connection))
                {
                    return true;
                }
            }

            return false;
        }

        private static void BuildStatementMessage(UpdateBillingStatementRequest updateRequest, BillingStatement billingStatement)
        {
            billingStatement.StatementMessage = updateRequest.StatementMessage;
        }

        /// <summary>
        /// Compares last name, first name and middle initial joined without separators,
        /// case-insensitive and ordinal, with both ends inclusive.
        /// </summary>
        private static bool IsPatientNameWithinValidRange(UpdateBillingStatementRequest updateRequest)
        {
            var validStartNameFilter = updateRequest.StartLastName + updateRequest.StartFirstName + updateRequest.StartMi;
            var validEndNameFilter = updateRequest.EndLastName + updateRequest.EndFirstName + updateRequest.EndMi;
            var patientName = updateRequest.BillingStatement.LastName + updateRequest.BillingStatement.FirstName + updateRequest.BillingStatement.MI;
            // A null part joins as an empty string, so an empty start filter admits every name,
            // while an empty end filter rejects every non-empty name.
            var patientIsOutsideStartRange = string.Compare(patientName, validStartNameFilter, StringComparison.OrdinalIgnoreCase) < 0;
            var patientIsOutsideEndRange = string.Compare(patientName, validEndNameFilter, StringComparison.OrdinalIgnoreCase) > 0;

            return !patientIsOutsideStartRange && !patientIsOutsideEndRange;
        }

        /// <summary>
        /// Passes the statement's patient id as the guarantor id.
        /// </summary>
        private bool HasPendingClaims(int guarantorId, IConnection connection)
        {
            return claimsDao.HasPendingClaims(guarantorId, connection);
        }

        /// <summary>
        /// The payment plan tuple carries the total of the plan charges and the next charge date,
        /// or DateTime.MinValue when no plan has a date.
        /// </summary>
        private void PaymentAgreementAndPaymentPlans(UpdateBillingStatementRequest updateRequest, BillingStatement billingStatement, bool printAgreedPaymentPlanAmountOrMinimumPayment, IConnection connection)
        {
            var foundPaymentAgreement = GetPaymentAgreement(billingStatement, connection);

            Tuple<decimal, DateTime> paymentPlanData = CalculateFuturePaymentPlanCharges(billingStatement, connection);
            BuildPaymentDueAmount(billingStatement, foundPaymentAgreement, paymentPlanData.Item1, printAgreedPaymentPlanAmountOrMinimumPayment);

            BuildPaymentDueDate(billingStatement, foundPaymentAgreement, updateRequest, paymentPlanData.Item2);

            billingStatement.DunningMessage = dunningMessageService.GetDunningMessage(billingStatement, foundPaymentAgreement, connection);
        }

        /// <summary>
        /// When no case here sets a date, the one from BuildDefaultPaymentDueDateAndAmount stays,
        /// which is the request due date when PrintDueDate is set.
        /// </summary>
        private void BuildPaymentDueDate(BillingStatement billingStatement, IPaymentAgreementWithData foundPaymentAgreement, UpdateBillingStatementRequest updateRequest, DateTime paymentPlanDate)
        {
            if (updateRequest.PrintDueDate)
            {
                if (HasPaymentAgreement(foundPaymentAgreement))
                {
                    // Any past-due amount on the agreement replaces the date with the fixed text
                    // "PAST DUE".
                    if (foundPaymentAgreement.AmtPastDue > 0)
                    {
                        PrintPastDue(billingStatement);
                    }
                    else 
                    if (foundPaymentAgreement.NextPaymentDate < updateRequest.PaymentDueDate || !HasPaymentPlan(paymentPlanDate))
                    {
                        // The agreement date wins when it is earlier than the request due date or
                        // when there is no plan date; otherwise the plan date is used.
                        billingStatement.PaymentDueDate = foundPaymentAgreement.NextPaymentDate.ToString(@"yyyy-MM-dd");
                    }
                    else if(HasPaymentPlan(paymentPlanDate))
                    {
                        billingStatement.PaymentDueDate = paymentPlanDate.ToString(@"yyyy-MM-dd");
                    }
                }
                else
                {
                    if (HasPaymentPlan(paymentPlanDate))
                    {
                        billingStatement.PaymentDueDate = paymentPlanDate.ToString(@"yyyy-MM-dd");
                    }
                    else
                    {
                        // Without an agreement or a plan, the due date is cleared only in
                        // agreements-or-plans-only mode; otherwise the request due date stays.
                        if (updateRequest.OnlyForPaymentAgreementsOrPlans)
                        {
                            PrintEmptyDueDate(billingStatement);
                        }
                    }
                }
            }
            else
            {
                PrintEmptyDueDate(billingStatement);
            }
        }

        /// <summary>
        /// DateTime.MinValue is the "no plan" marker returned by CalculateFuturePaymentPlanCharges.
        /// </summary>
        private static bool HasPaymentPlan(DateTime paymentPlanDate)
        {
            return paymentPlanDate != DateTime.MinValue;
        }

        private static void PrintPastDue(BillingStatement billingStatement)
        {
            billingStatement.PaymentDueDate = "PAST DUE";
        }

        private static void PrintEmptyDueDate(BillingStatement billingStatement)
        {
            billingStatement.PaymentDueDate = "";
        }

        /// <summary>
        /// An agreement adds all plan charges to its amount due and caps the sum at the patient
        /// amount: 50 due plus 30 in charges with a patient amount of 70 gives 70.
        /// </summary>
        private void BuildPaymentDueAmount(BillingStatement billingStatement, IPaymentAgreementWithData foundPaymentAgreement, decimal chargeAmount,
            bool printAgreedPaymentPlanAmountOrMinimumPayment)
        {
            if (HasPaymentAgreement(foundPaymentAgreement))
            {
                var paymentDue = foundPaymentAgreement.AmountDue + chargeAmount;
                billingStatement.PaymentDueNow = Math.Min(paymentDue, billingStatement.TotalPatientAmount);
                return;
            }
            // Without an agreement, plan charges set the due amount only when the request prints
            // the plan amount, and they are still capped at the patient amount.
            if (chargeAmount > 0 && printAgreedPaymentPlanAmountOrMinimumPayment)
            {
                billingStatement.PaymentDueNow = Math.Min(billingStatement.TotalPatientAmount, chargeAmount);
                return;
            }
            billingStatement.PaymentDueNow = billingStatement.TotalPatientAmount;
        }

     
        /// <summary>
        /// The non-negative clamp in the first branch undoes a negative value left by the capping
        /// in the skip checks.
        /// </summary>
        private void UpdateFinalPleasePayAmount(UpdateBillingStatementRequest updateRequest, BillingStatement billingStatement)
        {
           if (updateRequest.PrintPaymentPlanAmtOrMinPayment)
            {
                billingStatement.PaymentDueNow = Math.Max(0, billingStatement.PaymentDueNow);
            }
            else
            {
                // Uses the full Total, with no insurance estimate taken off.
                billingStatement.PaymentDueNow = billingStatement.Total;
            }
        }

        /// <summary>
        /// Sums ChargeAmount over every active plan returned for the patient, whichever PatientId
        /// each plan carries.
        /// </summary>
        private Tuple<decimal, DateTime> CalculateFuturePaymentPlanCharges(BillingStatement billingStatement, IConnection connection)
        { 
            var patientPaymentPlans = futurePaymentPlanDao.GetActivePaymentPlans(billingStatement.PatientId, connection);

            decimal futurePaymentPlanAmount = 0.0M;
            DateTime firstChargeDate = DateTime.MinValue;

            foreach (var patientPaymentPlan in patientPaymentPlans)
            {
                futurePaymentPlanAmount += patientPaymentPlan.ChargeAmount;
                // Takes the first plan's date, then lets any plan whose PatientId matches the
                // statement replace it, so the last matching plan decides the date.
                if (firstChargeDate == DateTime.MinValue || patientPaymentPlan.PatientId == billingStatement.PatientId)
                {
                    firstChargeDate = patientPaymentPlan.FirstChargeDate;
                }
            }
            firstChargeDate = GetNextPayPlanChargeDateAfterReportDate(billingStatement, firstChargeDate);
            return new Tuple<decimal, DateTime>(futurePaymentPlanAmount, firstChargeDate);
        }

        /// <summary>
        /// Rolls the date forward one calendar month at a time until it is on or after the report
        /// date; AddMonths clamps to shorter months, so a day-31 start becomes day 30 or 28 and
        /// stays there.
        /// </summary>
        private static DateTime GetNextPayPlanChargeDateAfterReportDate(BillingStatement billingStatement, DateTime firstChargeDate)
        {
            if (firstChargeDate == DateTime.MinValue) return firstChargeDate;

            while (firstChargeDate < billingStatement.ReportDate)
            {
                firstChargeDate = firstChargeDate.AddMonths(1);
            }
            return firstChargeDate;
        }

        private IPaymentAgreementWithData GetPaymentAgreement(BillingStatement billingStatement, IConnection connection)
        {
            var paymentAgreements = paymentAgreementDao.Load(billingStatement.PatientId, billingStatement.ReportDate, connection);
            // List.Find returns the first agreement with a balance still owed, or null when none
            // has one.
            var foundPaymentAgreement = paymentAgreements.Find(m => m.RemainingBalance > 0);
            return foundPaymentAgreement;
        }

        private bool HasPaymentAgreement(IPaymentAgreementWithData foundPaymentAgreement)
        {
            return foundPaymentAgreement != null;
        }

        /// <summary>
        /// Builds the single item group from the DAO's lines, with the request options copied into
        /// the load request.
        /// </summary>
        private void BuildLineItems(UpdateBillingStatementRequest updateRequest, BillingStatement billingStatement, IConnection connection)
        {
            var requestLines = new LoadLineItemsRequest
            {
                BillingStatement = updateRequest.BillingStatement,
                SortByType = updateRequest.SortByType,
                ShowAdaCodeInDescription = updateRequest.ShowAdaProcCodeDescription,
                PrintInsuranceEstimate = updateRequest.PrintInsuranceEstimate,
                LoadInsuranceItems = updateRequest.ItemizeProcWithClaimPending,
                IsItemizeAllocationAdjustmentsBillingStatementsEnabled =  updateRequest.IsItemizeAllocAdjEnabled,
                ShowProviderIdInDescription = updateRequest.ShowProvIdInProcCodeDescription,
                PrePayCreditAdjustmentId = updateRequest.PrePayCreditAdjustmentId,
                PrePayDebitAdjustmentId = updateRequest.PrePayDebitAdjustmentId
            };
            var items = lineItemsDao.Load(requestLines, connection);
            //0 date for balance forward allows it to be on the top of the statement
            items.Insert(0, new LineItem { Date = billingStatement.BalanceForwardDate, Description = @"Balance Forward", TotalAmount = billingStatement.BalanceForwardAmount });
            // Split payments are merged before the group is stored, so the statement shows one
            // line per payment.
            if (items.Count > 0)
            {
                var newItemsList = new List<LineItem>();
                newItemsList.AddRange(CombineSplitPayments(items));
                billingStatement.LineItemGroups.Add(newItemsList);
            }
        }

        /// <summary>
        /// Returns null instead of an empty string when no line has either insurance-billed flag,
        /// so callers can tell the footer is absent.
        /// </summary>
        private string GetStatementDetailsFooter(List<List<LineItem>> itemGroups)
        {
            var dentalIcon = "";
            var medicalIcon = "";

            var parsed = 0;

            if (itemGroups != null)
            {
                parsed = ParseDetailsFooter(itemGroups);
            }

            if ((parsed & dentalBilled) == dentalBilled)
            {
                dentalIcon = "* Indicates that Dental Insurance has been billed.    ";
            }

            //DENTAL * 
            //MEDICAL + 
            if ((parsed & medicalBilled) == medicalBilled)
            {
                medicalIcon = "+ Indicates that Medical Insurance has been billed. " +
                              "\r\n" +
                              "A portion of the amount due has been billed to your medical insurance. Once the claim is paid, this amount may be less.";
            }

            var result = dentalIcon + medicalIcon;

            if (!string.IsNullOrWhiteSpace(result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Stops scanning as soon as both flags are seen, since extra lines cannot change the
        /// result.
        /// </summary>
        private int ParseDetailsFooter(List<List<LineItem>> itemGroups)
        {
            bool dentalFooterPresent = false;
            bool medicalFooterPresent = false;
            int result = 0;
            foreach (var group in itemGroups)
            {
                foreach (var procedure in group)
                {
                    switch(procedure.InsuranceBilledFlag)
                    {
                        case 1:
                            dentalFooterPresent = true;
                            result |= dentalBilled;
                            break;
                        case 2:
                            medicalFooterPresent = true;
                            result |= medicalBilled;
                            break;
                    }

                    // The inner break only leaves the line loop; the outer check repeats it to
                    // leave the group loop as well.
                    if (dentalFooterPresent && medicalFooterPresent)
                    {
                        break;
                    }
                }
                if (dentalFooterPresent && medicalFooterPresent)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Works on the passed list in place and returns a copy of what remains; payment lines with
        /// the same date, description and patient have their amounts summed into one.
        /// </summary>
        private List<LineItem> CombineSplitPayments(List<LineItem> items)
        {
            var result = new List<LineItem>();

            for (var i=0; i<items.Count; i++)
            {
                for (var j=0; j<items.Count; j++)
                {
                    if (i != j && 
                        items[i].IsPaymentType && 
                        items[j].IsPaymentType && 
                        items[i].Date == items[j].Date &&
                        items[i].Description == items[j].Description && 
                        items[i].PatientId == items[j].PatientId)
                    {
                        items[i].TotalAmount += items[j].TotalAmount;
                        // Removes the merged line and steps j back one place so the line that
                        // shifts into its slot is still compared.
                        items.Remove(items[j--]);
                    }
                }
            }

            result.AddRange(items);
            return result;
        }

        /// <summary>
        /// A null estimate counts as zero, so the patient amount falls back to the full total.
        /// </summary>
        private void BuildTotalPatientAmount(BillingStatement billingStatement)
        {
            billingStatement.TotalPatientAmount = billingStatement.Total - (billingStatement.TotalInsuranceEstimate ?? 0);
        }

        /// <summary>
        /// Applies a negative credit to the aging buckets from oldest to newest, and does nothing
        /// when there is no credit.
        /// </summary>
        private static void UpdateAging(BillingStatement billingStatement)
        {
            if (billingStatement.Credit >= 0) return;

            var tempAgingBalance = new TempAging
            {
                BalanceOver90Days = billingStatement.BalanceOver90Days,
                Balance61to90Days = billingStatement.Balance61to90Days,
                Balance31to60Days = billingStatement.Balance31to60Days,
                Balance0to30Days = billingStatement.Balance0to30Days,
            };

            // Example: credit -150 with 100 over 90 days and 80 in 61-90 leaves 0 and 30 and uses
            // up the credit; credit -200 with only 100 over 90 and 50 in 0-30 leaves 0 and 0 with
            // -50 left over.
            var credit = billingStatement.Credit;
            UpdateAgingBalance(ref tempAgingBalance.BalanceOver90Days, ref credit);
            UpdateAgingBalance(ref tempAgingBalance.Balance61to90Days, ref credit);
            UpdateAgingBalance(ref tempAgingBalance.Balance31to60Days, ref credit);
            UpdateAgingBalance(ref tempAgingBalance.Balance0to30Days, ref credit);

            billingStatement.BalanceOver90Days = tempAgingBalance.BalanceOver90Days;
            billingStatement.Balance61to90Days = tempAgingBalance.Balance61to90Days;
            billingStatement.Balance31to60Days = tempAgingBalance.Balance31to60Days;
            billingStatement.Balance0to30Days = tempAgingBalance.Balance0to30Days;
            billingStatement.Credit = credit;

            // Leftover credit replaces the 0-30 bucket, so in the second example that bucket
            // becomes -50.
            if (billingStatement.Credit != 0)
            {
                billingStatement.Balance0to30Days = billingStatement.Credit;
            }
        }

        /// <summary>
        /// Empty buckets are passed over; a bucket the credit cannot cover is set to its new value
        /// and the credit is used up, otherwise the bucket is zeroed and the excess is carried on
        /// as the new credit.
        /// </summary>
        private static void UpdateAgingBalance(ref decimal agingBalance, ref decimal credit)
        {
            if (agingBalance == 0 || credit == 0) return;

            agingBalance += credit;

            if (agingBalance < 0)
            {
                credit = agingBalance;
                agingBalance = 0;
                return;
            }

            credit = 0;
        }

        /// <summary>
        /// Holds the four buckets as plain fields, so UpdateAgingBalance can take them by ref
        /// before the results are copied back.
        /// </summary>
        private struct TempAging
        {
            public decimal BalanceOver90Days;
            public decimal Balance61to90Days;
            public decimal Balance31to60Days;
            public decimal Balance0to30Days;
        }
    }
}
