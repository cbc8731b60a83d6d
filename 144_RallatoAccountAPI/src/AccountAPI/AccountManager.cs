/*
 * Builds the rows that the claim and EOB payment screens show: one ClaimData per claim or EOB
 * claim, and one ProcedureData per procedure. Claim lists load either by guarantor or by insurance
 * carrier. Each load saves its search in m_CurrentClaimsDisplay so that RefreshClaimList can run
 * it again. SetClaimData fills a row from a Claim. SetEOBClaimData starts from that and lets the
 * EOB override it, and it can write status changes back to the EOB record.
 * CalculateItemizedEOBPayments spreads an EOB's payments and adjustments over the mapped claim
 * procedures, then GetEOBProcedures lays those amounts onto the procedure rows. The carrier and
 * the insurance estimator are cached on the instance between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rallato.Common;
using Rallato.Common.Insurance;
using Rallato.Common.Claims;
using Rallato.POAssist;
using Rallato.POAssist.Progress;
using Rallato.Persist.Core;
using Rallato.PORep.Insurance;
using Rallato.POAssist.EOB;
using Rallato.POAssist.Progress.Items;
using Rallato.AccountAPI.Payment.Batch;
using Rallato.AccountAPI.Data;
using AccountAPI.Data;
using Rallato.Shared.Forms;
using Rallato.Shared.Forms.Pacifiers;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using Rallato.Shared.Legacy;

namespace AccountAPI
{
    using InsEstimator;

    /// <summary>
    /// Holds state across calls: the last search criteria, the cached carrier and the cached
    /// estimator. Use one instance per screen so that refresh and caching work against the same
    /// search.
    /// </summary>
    class AccountManager
    {
        /// <summary>
        /// Records which kind of search produced the current list. RefreshClaimList switches on it
        /// to choose the reload path.
        /// </summary>
        internal enum PENDING_CLAIMS_DISPLAY_TYPE : short { INSURANCE, GUARANTOR, EOB }

        // Startup values
        Rallato.Common.Claims.IInsuranceCarrier m_CurrentInsurance = null;
        /// <summary>
        /// Caches the estimator for the claim being viewed. GetInsuranceEstimator reuses it while
        /// its CaseId equals the claim id. RefreshClaim sets it back to null so that estimates are
        /// computed again.
        /// </summary>
        IInsuranceEstimator m_InsuranceEstimatior = null;
        /// <summary>
        /// Holds the criteria of the last claim search. Because this is a struct,
        /// GetPendingClaimsDisplay hands out a copy, but the insurance id list inside the copy is
        /// still the same list object.
        /// </summary>
        CURRENT_PENDING_CLAIMS_DISPLAY m_CurrentClaimsDisplay;
        /// <summary>
        /// Which fields matter depends on displayType. INSURANCE uses lInsuranceList and
        /// dtFromDate, GUARANTOR uses iGuarantorID and dtFromDate, and EOB uses iEOBID. Fields from
        /// an earlier search of another kind are not cleared.
        /// </summary>
        internal struct CURRENT_PENDING_CLAIMS_DISPLAY
        {
            internal PENDING_CLAIMS_DISPLAY_TYPE displayType;
            internal List<int> lInsuranceList;
            internal DateTime dtFromDate;
            internal int iGuarantorID;
            internal int iEOBID;
        }

        /// <summary>
        /// When true, SetClaimData looks up each claim's carrier through GetInsurance to fill
        /// InsCarrierName, which costs one lookup whenever the carrier changes.
        /// </summary>
        bool m_IncludeInsCarrier = false;
        /// <summary>
        /// These reason codes are compared with ClaimAdjReason in CalculateItemizedEOBPayments. The
        /// two charge codes count only in group CO, the refund code only in group OA, and the
        /// negotiated discount code in any group.
        /// </summary>
        private const string X12_ChargeExceedsMaximumAllowed_OutdatedUse45 = "42"; //CARC Code 42 is typically sent with 190 by x12
        private const string X12_ChargeExceedsMaximumAllowed = "45"; //CARC Code 45 is typically sent with 195 by x12
        private const string X12_ClaimSpecifiedNegotiatedDiscount = "131"; //CARC Code 131 is typically sent with 195 by x12
        private const string X12_PatientRefundAmount = "AO"; //CARC Code - AO 45 is typically sent with 23 by x12

        /// <summary>
        /// Return the insurance object from the Claim, caching the claims insurance in the object.
        /// </summary>
        /// <param name="claim"></param>
        /// <returns></returns>
        public Rallato.Common.Claims.IInsuranceCarrier GetInsurance(Claim claim)
        {
            // Replaces the cached carrier only when the claim's InsID differs from it. A run of
            // claims for the same carrier then reuses one object. If claim.Insurance comes back
            // null, the cache stays null and the next call tries again.
            if (m_CurrentInsurance == null || m_CurrentInsurance.CarrierId != claim.InsID)
            {
                m_CurrentInsurance = claim.Insurance;
            }
            return m_CurrentInsurance;
        }

        public SortableBindingList<AccountAPI.Data.ClaimData> FindClaimsByGuar(out string sPatientName, Patient currentPatient)
        {
            // With DateTime.MinValue as the date, LoadClaimsByGuar returns only unpaid claims.
            return FindClaimsByGuar(out sPatientName, currentPatient, DateTime.MinValue);
        }

        public SortableBindingList<AccountAPI.Data.ClaimData> FindClaimsByGuar(out string sPatientName, Patient currentPatient, DateTime fromDate)
        {
            SortableBindingList<AccountAPI.Data.ClaimData> claimList = null;
            Patient patient = null;
            // Gives the picker a fresh Patient loaded by id when the current patient is valid, and
            // an empty Patient otherwise.
            if (currentPatient != null && currentPatient.IsValid)
            {
                patient = new Patient(currentPatient.PatientId);
            }
            else
            {
                patient = new Patient();
            }
            bool isSel = false;
            sPatientName = string.Empty;

            // The picker returns the chosen patient and the selected flag by reference. If nothing
            // is selected, the method returns null and sPatientName stays empty.
            Rallato.Shared.Forms.SelectPatientForm.Launch(null, ref patient, ref isSel, "", Rallato.Common.EPelneroModule.Ledger);
            if (isSel)
            {
                sPatientName = patient.Name_LFM;
                // Claims are loaded by the chosen patient's guarantor, so the list covers every
                // claim on that guarantor's account, not only this patient's.
                claimList = LoadClaimsByGuar(patient.GuarantorId, fromDate);
            }
            return claimList;
        }

        /// <summary>
        /// Always returns the guarantor's unpaid claims, and adds paid claims since fromDate only
        /// when a date is set. It then records GUARANTOR as the current search. For example, with
        /// fromDate equal to MinValue, only unpaid claims are listed.
        /// </summary>
        public SortableBindingList<AccountAPI.Data.ClaimData> LoadClaimsByGuar(int iGuarID, DateTime fromDate)
        {
            SortableBindingList<AccountAPI.Data.ClaimData> claimList = new SortableBindingList<AccountAPI.Data.ClaimData>();
            List<Claim> dbList = Claim.LoadUnpaidClaimsByGuarID(iGuarID);
            AccountAPI.Data.ClaimData data;
            foreach (Claim tClaim in dbList)
            {
                data = new AccountAPI.Data.ClaimData();
                SetClaimData(data, tClaim, true);
                claimList.Add(data);
            }
            // paid claims are only displayed once a date search is set.
            if (fromDate != DateTime.MinValue)
            {
                List<Claim> paidList = Claim.LoadPaidClaimsByGuarIDAndDate(iGuarID, fromDate);
                foreach (Claim tClaim in paidList)
                {
                    data = new AccountAPI.Data.ClaimData();
                    SetClaimData(data, tClaim, true);
                    claimList.Add(data);
                }
            }

            //save creditials for refresh
            m_CurrentClaimsDisplay.displayType = PENDING_CLAIMS_DISPLAY_TYPE.GUARANTOR;
            // Only the guarantor id and the date are stored. An insurance id list from an earlier
            // carrier search stays in the struct but is ignored while displayType is GUARANTOR.
            m_CurrentClaimsDisplay.iGuarantorID = iGuarID;
            m_CurrentClaimsDisplay.dtFromDate = fromDate;

            return claimList;
        }

        public SortableBindingList<AccountAPI.Data.ClaimData> FindClaimsByInsuranceCarrier(bool isDental, string searchText)
        {
            return FindClaimsByInsuranceCarrier(isDental, searchText, DateTime.MinValue);
        }

        /// <summary>
        /// Runs doThis on a new task while a GenericPacifier is shown, and blocks the caller until
        /// the task finishes or the user aborts. It returns true on abort. The progress callback
        /// passed to doThis is null, so doThis must accept a null callback.
        /// </summary>
        [Obsolete("This is a useful pattern and has been moved to GenericPacifier as a static function.")]
        private bool ShowPacifier(String title, string label, Action<Action<int>> doThis)
        {
            bool aborted = false;
            GenericPacifier pacifier = new GenericPacifier(title, label);
            pacifier.AbortCallBack += (o, e) => { aborted = true; };
            pacifier.Start();
            Task t = new Task(() =>
            {
                doThis(null);
            });
            t.Start();       
            // Spin-waits on the calling thread. The abort flag is set from the pacifier's
            // AbortCallBack, and the task's completion is polled.
            SpinWait.SpinUntil(() => { return aborted || t.IsCompleted; });
            
            // End is called only when the task finished. After an abort the method returns at once
            // and does not wait for the task.
            if (!aborted)
            {
                pacifier.End();
            }
            return aborted;
        }

        /// <summary>
        /// Finds carrier ids by search text in the dental or the medical carrier list, then loads
        /// their claims behind the pacifier. When no carrier matches, it returns an empty list and
        /// leaves the saved search unchanged.
        /// </summary>
        public SortableBindingList<AccountAPI.Data.ClaimData> FindClaimsByInsuranceCarrier(bool isDental, string searchText, DateTime fromDate)
        {
            List<int> insIds;
            SortableBindingList<AccountAPI.Data.ClaimData> claimList = new SortableBindingList<AccountAPI.Data.ClaimData>();
            if (isDental)
            {
                insIds = LegacyFuncs.FindDentalInsuranceCarrier(searchText);
            }
            else
            {
                insIds = LegacyFuncs.FindMedicalInsuranceCarrier(searchText);
            }
            if (insIds != null && insIds.Count > 0)
            {
                m_CurrentClaimsDisplay.displayType = PENDING_CLAIMS_DISPLAY_TYPE.INSURANCE;
                // ShowPacifier returns true on abort. In that case the result becomes an empty
                // list, but the carrier ids and date are still stored, so RefreshClaimList can
                // repeat the search later.
                if(ShowPacifier("Loading Claims", "Processing...", (progressCallback) =>
                {
                    claimList = LoadClaimsByInsuranceIDs(insIds, fromDate, progressCallback);
                }))
                {
                    claimList = new SortableBindingList<AccountAPI.Data.ClaimData>();
                    m_CurrentClaimsDisplay.lInsuranceList = insIds;
                    m_CurrentClaimsDisplay.dtFromDate = fromDate;
                }
            }

            return claimList;
        }

        /// <summary>
        /// Loads unpaid claims carrier by carrier over one shared connection, and adds paid claims
        /// since fromDate only when a date is set. With null insIDs it returns null but still
        /// records the search, so a later refresh is skipped by the null check in RefreshClaimList.
        /// </summary>
        public SortableBindingList<AccountAPI.Data.ClaimData> LoadClaimsByInsuranceIDs(List<int> insIDs, DateTime fromDate, Action<int> reportProgressPercentage)
        {
            SortableBindingList<AccountAPI.Data.ClaimData> claimList = null;
            if (insIDs != null)
            {
                int progress = 0;

                bool report = true;

                // If the connection cannot be created or opened, the message is written to the
                // console and con, which may be null or unopened, is still passed to the Claim
                // loaders below.
                Connection con = null;
                try
                {
                    Manager man = new Manager();
                    con = man.CreateConnection();
                    con.Open();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }

                claimList = new SortableBindingList<AccountAPI.Data.ClaimData>();
                // Each GetUnpaidClaims call blocks until every claim for carrier insIDs[i] is
                // converted, so the rows come out grouped by carrier in the order of insIDs.
                for (int i = 0; i < insIDs.Count && report; i++)
                {
                    var unpaidClaimsTask = GetUnpaidClaims(insIDs, con, i);
                    foreach (var claim in unpaidClaimsTask)
                    {
                        claimList.Add(claim);
                    }
                }
                //Paid claims are only loaded when a from date is set, so this adds no load time otherwise.
                if (fromDate != DateTime.MinValue)
                {
                    progress = 0;

                    for (int i = 0; i < insIDs.Count && report; i++)
                    {
                        List<Claim> paidList = Claim.LoadPaidClaimsByInsIDAndDate(con, insIDs[i], fromDate);
                        int totalClaims = paidList.Count;
                        foreach (Claim tClaim in paidList)
                        {
                            int prog = (progress / totalClaims) * 100;
                            // The callback is optional. RefreshClaimList passes null, which skips
                            // reporting.
                            if (reportProgressPercentage != null)
                                reportProgressPercentage(prog);
                            AccountAPI.Data.ClaimData data = new AccountAPI.Data.ClaimData();
                            SetClaimData(data, tClaim, true);
                            claimList.Add(data);
                        }
                    }
                }

                // The shared connection is closed only after both the unpaid and the paid passes
                // have used it.
                if (con != null)
                    con.Close();
            }

            //save creditials for refresh
            m_CurrentClaimsDisplay.displayType = PENDING_CLAIMS_DISPLAY_TYPE.INSURANCE;
            m_CurrentClaimsDisplay.lInsuranceList = insIDs;
            m_CurrentClaimsDisplay.dtFromDate = fromDate;

            return claimList;
        }
        /// <summary>
        /// A synchronous wrapper. It runs the async loader on a pool thread and blocks with Wait,
        /// so the caller's synchronization context is not needed for the awaits to resume. If a
        /// conversion fails, Task.Wait raises it wrapped in an AggregateException.
        /// </summary>
        public SortableBindingList<AccountAPI.Data.ClaimData> GetUnpaidClaims
            (List<int> insIDs, Connection con, int i)
        {
            var task = Task.Run(async () => await GetUnpaidClaimsParallelAsync(insIDs, con, i).ConfigureAwait(false));
            task.Wait();
            return task.Result;
         
        }
        /// <summary>
        /// Loads the unpaid claims of the carrier at index i over the shared connection, then
        /// builds each ClaimData on its own pool task. These tasks call SetClaimData at the same
        /// time on this same AccountManager.
        /// </summary>
        private async Task<SortableBindingList<AccountAPI.Data.ClaimData>>
            GetUnpaidClaimsParallelAsync(List<int> insIDs, Connection con, int i)
        {
               SortableBindingList<AccountAPI.Data.ClaimData> claimList =
                    new SortableBindingList<AccountAPI.Data.ClaimData>();
                List<Claim> unpaidList = Claim.LoadUnpaidClaimsByInsID(con,insIDs[i]);
                var claimTasks = new List<Task<AccountAPI.Data.ClaimData>>();
                foreach(var claim in unpaidList)
                {
                    claimTasks.Add(Task.Run(() => 
                        { return GetClaimData(claim); 
                    }));
                }
                
                // WhenAll returns the results in the order of claimTasks, so the rows keep the
                // order of unpaidList. If any conversion throws, the await throws as well and no
                // list is returned.
                AccountAPI.Data.ClaimData[] claims = await Task.WhenAll(claimTasks).ConfigureAwait(false);
                foreach (var claim in claims)
                {
                    claimList.Add(claim);
                }
          
                return claimList;
               
        }
        private AccountAPI.Data.ClaimData GetClaimData(Claim claim)
        {
            AccountAPI.Data.ClaimData data = new AccountAPI.Data.ClaimData();
            SetClaimData(data, claim, true);
            return data;
        }

        /// <summary>
        /// Only marks the display as EOB and stores the id. RefreshClaimList returns null for EOB
        /// displays, so the caller has to reload an EOB list itself.
        /// </summary>
        public void SetEOBDisplay(int iEOBID)
        {
            m_CurrentClaimsDisplay.displayType = PENDING_CLAIMS_DISPLAY_TYPE.EOB;
            m_CurrentClaimsDisplay.iEOBID = iEOBID;
        }

        /// <summary>
        /// Changes only the date. The next RefreshClaimList reuses the stored carrier ids or
        /// guarantor id with this date.
        /// </summary>
        public void SetCurrentClaimsDisplayDate(DateTime fromValue)
        {
            m_CurrentClaimsDisplay.dtFromDate = fromValue;
        }

        /// <summary>
        /// Repeats the last search with its saved criteria. It returns null for EOB displays, and
        /// for INSURANCE when no id list is stored. The struct's default displayType is INSURANCE,
        /// the enum's zero value, with a null list, so a refresh before any search also returns
        /// null.
        /// </summary>
        public SortableBindingList<AccountAPI.Data.ClaimData> RefreshClaimList()
        {
            SortableBindingList<AccountAPI.Data.ClaimData> claimList = null;
            switch (m_CurrentClaimsDisplay.displayType)
            {
                case PENDING_CLAIMS_DISPLAY_TYPE.INSURANCE:
                    if (m_CurrentClaimsDisplay.lInsuranceList != null)
                        claimList = LoadClaimsByInsuranceIDs(m_CurrentClaimsDisplay.lInsuranceList, m_CurrentClaimsDisplay.dtFromDate, null);
                    break;
                case PENDING_CLAIMS_DISPLAY_TYPE.GUARANTOR:
                    claimList = LoadClaimsByGuar(m_CurrentClaimsDisplay.iGuarantorID, m_CurrentClaimsDisplay.dtFromDate);
                    break;

                case PENDING_CLAIMS_DISPLAY_TYPE.EOB:
                    break;
            }
            return claimList;
        }

        /// <summary>
        /// Two paths. When the EOB's claim id loads a valid Claim, the row starts from SetClaimData
        /// without paid amounts, and the EOB then overrides payment type and status. Otherwise the
        /// row is built from the EOB's own fields. Both paths end by taking paid status and amounts
        /// from the EOB status, which may have been rewritten to the database just above.
        /// </summary>
        private void SetEOBClaimData(AccountAPI.Data.ClaimData claimData, EOBClaim eobClaim)
        {
            claimData.ClaimID = eobClaim.RallatoClaimID;
            Claim claim = new Claim(claimData.ClaimID);
            //Not Completed paid EOBs can become posed even after they are auto set to complete elsewheres.
            if (claim.IsValid())
            {
                SetClaimData(claimData, claim, false);
                // A posted EOB whose claim is not paid is saved again as InvSkipped, with its
                // payment total set to the claim pay amount and its adjustments set to zero. The
                // local reference is swapped so the status switch below shows SKIPPED. If the
                // update throws, the error is written to the console and the original EOB is kept.
                if (eobClaim.EStatus == EEOBeStatusType.EOBeStatusPosted && claim.Status != EClaimStatus.Paid)
                {
                    try
                    {
                        EOBClaim newEOBClaim = new EOBClaim(eobClaim.EOBClaimID);
                        newEOBClaim.EStatus = EEOBeStatusType.EOBeStatusInvSkipped;
                        newEOBClaim.PaymentTotal = eobClaim.ClaimPayAmount;
                        newEOBClaim.AdjustmentTotal = 0;
                        newEOBClaim.DbUpdate();
                        //reset paid status
                        eobClaim = newEOBClaim;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("[E]There was an error setting EOB claim data : " + ex.Message);
                    }
                }
                //if has claim and eobStatus in pending mode
                if (claim.Status == EClaimStatus.Paid && eobClaim.EStatus == EEOBeStatusType.EOBeStatusUnprocessed)
                {
                    //set payment type to indicate eob can be posted again
                    if (claim.InsType == EClaimInsType.PrimaryDentalClaim || claim.InsType == EClaimInsType.PrimaryMedicalClaim)
                    {
                        claimData.PaymentType = PaymentTypes.PRI_ADDITIONAL;
                    }
                    else
                    {
                        claimData.PaymentType = PaymentTypes.SEC_ADDITIONAL;
                    }
                }

                // This runs after the additional-payment check, so a provider adjustment or a
                // denial overrides PRI_ADDITIONAL or SEC_ADDITIONAL.
                if (eobClaim.StatusCode == EEOBProcessStatusType.ProviderAdjustment)
                {
                    //set payment type to indicate eob can be posted again
                    if (claim.InsType == EClaimInsType.PrimaryDentalClaim || claim.InsType == EClaimInsType.PrimaryMedicalClaim)
                    {
                        claimData.PaymentType = PaymentTypes.PRI_ADJUSTMENT;
                    }
                    else
                    {
                        claimData.PaymentType = PaymentTypes.SEC_ADJUSTMENT;
                    }
                }
                else if (eobClaim.StatusCode == EEOBProcessStatusType.EOBDenied)
                {
                    claimData.PaymentType = PaymentTypes.DENIED;
                }
                //Informational
                if (!IsInformationEOB(eobClaim.StatusCode))
                {
                    if (eobClaim.StatusCode != EEOBProcessStatusType.ProviderAdjustment)
                    {
                        claimData.eStatus = Data.EStatus.OK;
                    }
                    else if (eobClaim.StatusCode == EEOBProcessStatusType.ProviderAdjustment && claim.Status == EClaimStatus.Paid)
                    {
                        claimData.eStatus = Data.EStatus.OK;
                    }
                    else if (eobClaim.StatusCode == EEOBProcessStatusType.ProviderAdjustment && claim.Status != EClaimStatus.Paid)
                    {
                        claimData.eStatus = Data.EStatus.INVALID;
                    }
                }
                else
                {
                    
                    claimData.eStatus = Data.EStatus.INFO;
                    claimData.PaymentType = PaymentTypes.INFORMATIONAL;
                }
                // Estimate is kept only for dental claims. Medical claims show zero.
                claimData.Billed = claim.TotalBilled;
                if (claim.InsType == EClaimInsType.PrimaryDentalClaim || claim.InsType == EClaimInsType.SecondaryDentalClaim)
                {
                    claimData.Estimate = claim.TotalEstimate;
                }
                else
                {
                    claimData.Estimate = decimal.Zero;
                }
            }
            else
            {
                // The EOB points at a claim id that no longer loads, so it is unlinked by saving
                // RallatoClaimID as 0. An already processed EOB becomes NFDeleted and shows
                // DELETED. An unprocessed one keeps its status and shows NOT_FOUND. The row's
                // ClaimID is cleared only when the save succeeds.
                if (eobClaim.RallatoClaimID != 0)
                {
                    try
                    {
                        EOBClaim newEOBClaim = new EOBClaim(eobClaim.EOBClaimID);
                        newEOBClaim.RallatoClaimID = 0;
                        if (newEOBClaim.EStatus != EEOBeStatusType.EOBeStatusUnprocessed)
                        {
                            claimData.eStatus = Data.EStatus.DELETED;
                            newEOBClaim.EStatus = EEOBeStatusType.EOBeStatusNFDeleted;
                        }
                        else
                        {
                            claimData.eStatus = Data.EStatus.NOT_FOUND;
                        }
                        newEOBClaim.PaymentTotal = eobClaim.ClaimPayAmount;
                        newEOBClaim.AdjustmentTotal = 0;
                        newEOBClaim.DbUpdate();
                        claimData.ClaimID = 0;
                        //reset paid status
                        eobClaim = newEOBClaim;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("[E]There was an error setting EOB claim data : " + ex.Message);
                    }
                }
                else
                {
                    // An EOB that was never linked to a claim is shown as NOT_FOUND, and nothing
                    // is written to the database.
                    claimData.eStatus = Data.EStatus.NOT_FOUND;
                }
                claimData.Date = eobClaim.ClaimDateOfServ;
                claimData.SubscriberName = eobClaim.SubSc_LFM;
                claimData.SubscriberID = eobClaim.SubscriberID;
                claimData.PatientName = eobClaim.Pat_LFM;
                // The EOB supplies no birthday here, so DateTime.MinValue is stored.
                claimData.PatientBirthday = DateTime.MinValue;
                //Primary
                if (!IsInformationEOB(eobClaim.StatusCode))
                {
                    // Chooses the payment type from the EOB process status alone, since there is
                    // no claim to say primary or secondary. A non-informational code not listed
                    // here falls to UNKNOWN_PMT.
                    if (eobClaim.StatusCode == EEOBProcessStatusType.EOBProcessStatusPrimary || eobClaim.StatusCode == EEOBProcessStatusType.EOBProcessStatusPrimaryForwarded)
                    {
                        claimData.PaymentType = PaymentTypes.PRI_PAYMENT;
                    }
                    else if (eobClaim.StatusCode == EEOBProcessStatusType.EOBProcessStatusSecondary || eobClaim.StatusCode == EEOBProcessStatusType.EOBProcessStatusSecondaryForwarded)
                    {
                        claimData.PaymentType = PaymentTypes.SEC_PAYMENT;
                    }
                    else if (eobClaim.StatusCode == EEOBProcessStatusType.ProcedureNotMapped || eobClaim.StatusCode == EEOBProcessStatusType.ProcedureNotMappedSecondary)
                    {
                        claimData.PaymentType = PaymentTypes.UNKNOWN_PMT;
                    }
                    else if (eobClaim.StatusCode == EEOBProcessStatusType.ProviderAdjustment)
                    {
                        claimData.PaymentType = PaymentTypes.UNKNOWN_ADJ;
                    }
                    else if (eobClaim.StatusCode == EEOBProcessStatusType.EOBDenied)
                    {
                        claimData.PaymentType = PaymentTypes.DENIED;
                    }
                    else
                    {
                        claimData.PaymentType = PaymentTypes.UNKNOWN_PMT;
                    }
                }
                else
                {
                    claimData.PaymentType = PaymentTypes.INFORMATIONAL;
                }

                // Without a claim, the EOB's claim amount is used as the billed amount, and no
                // estimate exists.
                claimData.Billed = eobClaim.EOBClaimAmount;
                claimData.Estimate = decimal.Zero;
            }
            // Uses the EOB status after any write-back above. For example, a posted EOB that was
            // rewritten to InvSkipped shows as SKIPPED, and any status not listed shows as
            // PENDING.
            switch (eobClaim.EStatus)
            {
                case EEOBeStatusType.EOBeStatusPosted:
                    claimData.PaidStatus = PaidStatus.POSTED;
                    break;
                case EEOBeStatusType.EOBeStatusSkipped:
                case EEOBeStatusType.EOBeStatusEOBSkipped:
                case EEOBeStatusType.EOBeStatusInvSkipped:
                case EEOBeStatusType.EOBeStatusNFDeleted:
                case EEOBeStatusType.EOBeStatusNFSkipped:
                    claimData.PaidStatus = PaidStatus.SKIPPED;
                    break;
                case EEOBeStatusType.EOBeStatusUnprocessed:
                default:
                    claimData.PaidStatus = PaidStatus.PENDING;
                    break;
            }
            
            // A posted EOB shows the totals saved on the EOB record. Any other status shows the
            // pay amount the payer reported, with a zero adjustment.
            if (eobClaim.EStatus == EEOBeStatusType.EOBeStatusPosted)
            {
                claimData.Paid = eobClaim.PaymentTotal;
                claimData.Adjustment = eobClaim.AdjustmentTotal;
            }
            else
            {
                claimData.Paid = eobClaim.ClaimPayAmount;
                claimData.Adjustment = 0;
            }
            // EOBClaimID is set last, which replaces the 0 that SetClaimData stores for claim
            // rows.
            claimData.Submitted = eobClaim.EOBClaimAmount;
            claimData.EOBClaimID = eobClaim.EOBClaimID;
            claimData.ClaimGuid = eobClaim.ClaimGUID;
        }

        private void SetClaimData(AccountAPI.Data.ClaimData claimData, Claim claim, bool setPaidAmounts)
        {
            SetClaimData(claimData, claim, setPaidAmounts, null, null, null);
        }

        /// <summary>
        /// Fills a row from a Claim. For claim id 0, only ClaimID is written and every other field
        /// keeps its value. The date, bank number and check number filter the payment sum used when
        /// setPaidAmounts is true.
        /// </summary>
        private void SetClaimData(AccountAPI.Data.ClaimData claimData, Claim claim, bool setPaidAmounts, DateTime? date, string bankNum, string checkNum)
        {

            claimData.ClaimID = claim.ClaimID;
            if (claim.ClaimID != 0)
            {
                claimData.EOBClaimID = 0;

                SetClaimDate(claimData, claim);
                claimData.SubscriberName = claim.Subscriber.Name_LFM;
                claimData.SubscriberID = claim.SubscriberID;
                claimData.PatientID = claim.PatientId;
                claimData.PatientName = claim.Patient.Name_LFM;
                claimData.PatientBirthday = claim.Patient.BirthDate;
                claimData.InsType = claim.InsType;
                claimData.eStatus = Data.EStatus.NONE;

                SetPaidAmounts(claimData, claim, setPaidAmounts);

                claimData.ClaimGuid = claim.ClaimGUID;

                if (setPaidAmounts)
                {
                    decimal checkSum;
                    int count;
                    // A null date becomes DateTime.MinValue. The out count gives the number of
                    // payments that matched the filter.
                    checkSum = claim.GetPaymentSumForBatchFilter(date.GetValueOrDefault(DateTime.MinValue), checkNum, bankNum, out count);
                    // The row is POSTED only when the claim is paid or partly paid and at least
                    // one payment matched. The sum is shown as a positive value. For example, a
                    // sum of -150.00 with count 2 gives Paid 150.00. Otherwise the row is PENDING
                    // with zero paid and zero adjustment.
                    if ((claim.Status == EClaimStatus.Paid || claim.PartiallyPaid) && count > 0)
                    {
                        claimData.PaidStatus = PaidStatus.POSTED;
                        claimData.Paid = Math.Abs(checkSum);
                        claimData.Adjustment = claim.TotalChgAdjustment + claim.TotalPayAdjustment;
                    }
                    else
                    {
                        claimData.PaidStatus = PaidStatus.PENDING;
                        claimData.Paid = 0;
                        claimData.Adjustment = 0;
                    }
                }

                // Sets the default payment type from the claim's position. SetEOBClaimData may
                // override it afterwards.
                if (claim.InsType == EClaimInsType.PrimaryDentalClaim || claim.InsType == EClaimInsType.PrimaryMedicalClaim)
                {
                    claimData.PaymentType = PaymentTypes.PRI_PAYMENT;
                }
                else
                {
                    claimData.PaymentType = PaymentTypes.SEC_PAYMENT;
                }

                claimData.Billed = claim.TotalBilled;
                if (claim.InsType == EClaimInsType.PrimaryDentalClaim || claim.InsType == EClaimInsType.SecondaryDentalClaim)
                {
                    claimData.Estimate = claim.TotalEstimate;
                }
                else
                {
                    claimData.Estimate = decimal.Zero;
                }

                // The carrier lookup runs only when IncludeInsCarrierInClaimData is set. If no
                // carrier is found, InsCarrierName keeps its value.
                if(IncludeInsCarrierInClaimData)
                {
                    Rallato.Common.Claims.IInsuranceCarrier carrier = GetInsurance(claim); 
                    if(carrier != null)
                    {
                        claimData.InsCarrierName = carrier.CompanyName;
                    }
                }

                // True only for a primary claim that has a secondary insurance id. Secondary
                // claims are always false.
                claimData.HasSecondaryInsurance = (claim.InsType == EClaimInsType.PrimaryDentalClaim || claim.InsType == EClaimInsType.PrimaryMedicalClaim)
                                                    && claim.SecInsID != 0;

                claimData.ClaimStatus = GetClaimStatus(claim);
            }
        }

        /// <summary>
        /// Maps the claim status to the display status. Sent claims are refined by their sent
        /// sub-status, an unknown sub-status shows Sent, and an unknown top-level status shows
        /// Created.
        /// </summary>
        public static AccountAPI.Data.ClaimStatus GetClaimStatus(Claim claim)
        {
            AccountAPI.Data.ClaimStatus ret;
            switch (claim.Status)
            {
                case EClaimStatus.Paid:
                    ret = AccountAPI.Data.ClaimStatus.Received;
                    break;
                case EClaimStatus.Sent:
                    switch (claim.SentStatus)
                    {
                        case EClaimSentStatus.Batched:
                            ret = AccountAPI.Data.ClaimStatus.Batched;
                            break;
                        case EClaimSentStatus.Printed:
                            ret = AccountAPI.Data.ClaimStatus.Printed;
                            break;
                        case EClaimSentStatus.eSent:
                            ret = AccountAPI.Data.ClaimStatus.eSent;
                            break;
                        case EClaimSentStatus.eValidated:
                            ret = AccountAPI.Data.ClaimStatus.eValidated;
                            break;
                        case EClaimSentStatus.eWarning:
                            ret = AccountAPI.Data.ClaimStatus.eWarning;
                            break;
                        case EClaimSentStatus.eRejected:
                            ret = AccountAPI.Data.ClaimStatus.eRejected;
                            break;
                        case EClaimSentStatus.SystemSent:
                        default:
                            ret = AccountAPI.Data.ClaimStatus.Sent;
                            break;
                    }
                    break;
                case EClaimStatus.Created:
                default:
                    ret = AccountAPI.Data.ClaimStatus.Created;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// A paid claim shows its received date. Any other claim shows its sent date, or its
        /// creation date while DateSent is still DateTime.MinValue.
        /// </summary>
        public static void SetClaimDate(Data.ClaimData claimData, Claim claim)
        {
            if (claim.Status != EClaimStatus.Paid)
            {
                if (claim.DateSent != DateTime.MinValue)
                {
                    claimData.Date = claim.DateSent;
                }
                else
                {
                    claimData.Date = claim.DateCreated;
                }
            }
            else
            {
                claimData.Date = claim.DateReceived;
            }
        }

        /// <summary>
        /// Writes only when the flag is set and the claim is paid. Otherwise PaidStatus, Paid and
        /// Adjustment keep whatever the row already held.
        /// </summary>
        public static void SetPaidAmounts(Data.ClaimData claimData, Claim claim, bool setPaidAmounts)
        {
            if (setPaidAmounts && claim.Status == EClaimStatus.Paid)
            {
                claimData.PaidStatus = PaidStatus.POSTED;
                claimData.Paid = claim.TotalPaid;
                claimData.Adjustment = claim.TotalChgAdjustment + claim.TotalPayAdjustment;
            }
        }

        /// <summary>
        /// Returns null when the claim id does not load a valid claim. The date, bank and check
        /// filter feeds the posted payment sum in SetClaimData.
        /// </summary>
        public AccountAPI.Data.ClaimData LoadClaimData(int iClaimID, DateTime? date, string bankNum, string checkNum)
        {
            Claim claim = new Claim(iClaimID);
            if (claim.IsValid())
            {
                AccountAPI.Data.ClaimData data = new AccountAPI.Data.ClaimData();
                SetClaimData(data, claim, true, date, bankNum, checkNum);
                return data;
            }
            return null;
        }

        public AccountAPI.Data.ClaimData LoadEOBClaimData(EOBClaim eobClaim)
        {
            AccountAPI.Data.ClaimData data = new AccountAPI.Data.ClaimData();
            SetEOBClaimData(data, eobClaim);
            return data;
        }

        /// <summary>
        /// For a matched claim, builds one row per claim procedure and lays the EOB's itemized
        /// amounts over them. For a NOT_FOUND row, it lists the EOB's own procedures with only
        /// date, paid and allowed amounts. A dedicated connection is opened and disposed for the
        /// claim path.
        /// </summary>
        public SortableBindingList<ProcedureData> GetEOBProcedures(AccountAPI.Data.ClaimData claimData, EOBItemizedClaimPayment claimPayment)
        {
            SortableBindingList<ProcedureData> procedures = new SortableBindingList<ProcedureData>();
            EobPaymentSupportClass eobSupportClass = new EobPaymentSupportClass(claimData);
            if (claimData.eStatus != Data.EStatus.NOT_FOUND)
            {
                ProcedureData data;

                using (Connection con = Manager.GetNewConnection())
                {
                    con.Open();
                    Claim claim = new Claim(claimData.ClaimID, con);
                    // Loads the allowed-amount map records for the claim's InsID through the named
                    // query. SetProcedureData falls back to these when the EOB gives no allowed
                    // amount.
                    List<InsPaymentMapRecord> paymentMapRecords = con.GetEntities<InsPaymentMapRecord>(
                        "InsPaymentMapRecord.ByPlanOON", claim.InsID, 0);

                    foreach (ProcedureContainer procedure in claim.Procedures)
                    {
                        data = new ProcedureData();
                        SetProcedureData(data, procedure, claim, eobSupportClass, paymentMapRecords);

                        // Procedures with no itemized payment keep the paid amount and estimate
                        // that SetProcedureData chose.
                        if (claimPayment.ContainsProcedure(procedure.ProcedureId))
                        {
                            EOBProcedurePayment procPayment = claimPayment.GetProcedurePayment(procedure.ProcedureId);
                            data.Paid = procPayment.Amount;
                            // Itemized adjustments are stored negative by
                            // CalculateItemizedEOBPayments, for example -30 for a 30.00 charge
                            // reduction, so the absolute value is shown.
                            data.Adjustment = Math.Abs(procPayment.Adjustment);
                            data.Deductible = procPayment.Deductible;
                            // Flags the row for update when the payment differs from the estimate
                            // and no deductible or benefits maximum could explain the gap. For
                            // example, Paid 80 against Estimate 100 with every deductible at zero
                            // sets Update to true.
                            if (data.Paid != 0 && data.Paid != data.Estimate && data.Deductible == 0 &&
                                claimPayment.DeductibleStd == 0 && claimPayment.DeductiblePrev == 0 && claimPayment.DeductibleOth == 0 && !claimPayment.BenefitsMaximumMet)
                            {
                                data.Update = true;
                            }
                        }
                        procedures.Add(data);
                    }
                }
            }
            else
            {
                EOBClaim eobClaim = new EOBClaim(claimData.EOBClaimID);

                foreach (EOBClaimProc eobclaimPro in eobClaim.Procedures)
                {
                    ProcedureData data = new ProcedureData();

                    data.DateSent = eobclaimPro.EOBProcDate;
                    data.Paid = eobclaimPro.ProcPmtAmt;
                    // Null Update marks these EOB-only rows, which have no claim procedure behind
                    // them.
                    data.Update = null;

                    data.AllowedAmt = eobclaimPro.EOBAllowedAmount;

                    procedures.Add(data);
                }
            }
            //dispose of memory from searches
            if(eobSupportClass != null)
               eobSupportClass.ClearMemory();

            return procedures;
        }

        /// <summary>
        /// This currently aproximates claim adjustments to dtxclaimprocs using the procid found in EOBClaimAdjustments
        /// may need to forward to provider adjustments claimprocs if adjustment is better aligned to the procedure allowed
        /// simiar to a charge exceeds maximium if disallowed.
        /// </summary>
        /// <param name="claimData"></param>
        /// <returns></returns>
        public EOBItemizedClaimPayment CalculateItemizedEOBPayments(AccountAPI.Data.ClaimData claimData)
        {
            // Loads the EOB by the row's EOBClaimID. The row's ClaimID selects the claim the
            // amounts are itemized against.
            EOBClaim eobClaim = new EOBClaim(claimData.EOBClaimID);
            return CalculateItemizedEOBPayments(claimData, eobClaim);
        }

        /// <summary>
        /// This currently aproximates claim adjustments to dtxclaimprocs using the procid found in EOBClaimAdjustments
        /// may need to forward to provider adjustments claimprocs if adjustment is better aligned to the procedure allowed
        /// simiar to a charge exceeds maximium if disallowed.
        /// </summary>
        /// <param name="claimData"></param>
        /// <param name="eobClaim"></param>
        /// <returns></returns>
        public EOBItemizedClaimPayment CalculateItemizedEOBPayments(AccountAPI.Data.ClaimData claimData, EOBClaim eobClaim)
        {
            // Returns null when the EOB is not valid. When the claim is not valid, both loops are
            // skipped and only the balancing below runs. For example, a pay amount of 120 then
            // ends as TotalAmount 120 and UnassignedAmount 120.
            EOBItemizedClaimPayment claimPayment = null;
    
            if (eobClaim.IsValid())
            {
                claimPayment = new EOBItemizedClaimPayment();
                // Starts false. The balancing step sets it when the itemized payments cannot be
                // used as they stand.
                claimPayment.bReallocateProviderInfo = false;

                Claim claim = new Claim(claimData.ClaimID);
                if (claim.IsValid())
                {
                    //set Adjustments
                    foreach (EOBClaimAdj eobClaimAdj in eobClaim.Adjustments)
                    {
                        //ClaimAdjusments - None supported by EWS ins carriers only - might be supportedby x12
                        if (eobClaimAdj.ClaimAdjReason.Equals("35") || eobClaimAdj.ClaimAdjReason.Equals("119")
                            || eobClaimAdj.ClaimAdjReason.Equals("149"))
                        {
                            // These three reason codes only set the benefits-maximum flag. No
                            // amount is moved, and GetEOBProcedures then stops flagging rows for
                            // update.
                            claimPayment.BenefitsMaximumMet = true;
                        }
                        else if (eobClaimAdj.ClaimAdjReason.Equals("100")) //could part of an auto refund or the insurance refunding the patient for whatever reason
                        {
                            claimPayment.PaymentMadeToOther = true;
                            // Adds a line break before the message only when a note already
                            // exists, so repeated adjustments give one message per line.
                            if (claimPayment.Note != null && claimPayment.Note.Length > 0)
                            {
                                claimPayment.Note += "\n";
                            }
                            claimPayment.Note += "Insurance payment made to patient/insured/responsible party/employer.";
                        }
                        //deductible adjustments include the procId in Easyclaims - associated with preventive
                        else if (eobClaimAdj.ClaimAdjReason.Equals("1"))
                        {
                            // Deductibles are tied to a claim procedure through the EOB
                            // procedure's mapping. A mapped deductible is both recorded per
                            // procedure and added to the bucket for that procedure's deductible
                            // type. An unmapped one goes to the standard bucket.
                            int iClaimProcID = GetMappedRallatoID(eobClaimAdj.EOBProcID);
                            if (iClaimProcID != 0)
                            {
                                claimPayment.AddDeductible(iClaimProcID, eobClaimAdj.ClaimAdjAmount);
                                EDeductibleType dType = claim.GetProceduresDeductibleType(iClaimProcID);
                                if (dType == EDeductibleType.Preventive)
                                {
                                    claimPayment.DeductiblePrev += eobClaimAdj.ClaimAdjAmount;
                                }
                                else if (dType == EDeductibleType.Other)
                                {
                                    claimPayment.DeductibleOth += eobClaimAdj.ClaimAdjAmount;
                                }
                                else
                                {
                                    claimPayment.DeductibleStd += eobClaimAdj.ClaimAdjAmount;
                                }
                            }
                            else
                            {
                                claimPayment.DeductibleStd += eobClaimAdj.ClaimAdjAmount;
                            }
                        }
                        //ClaimAdj - CARC - 45 -- this is set by Easyclaims and other payers using X12 codes as
                        // the most common
                        //                  42 - out-of-date but still sent by EWS in some cases.
                        //ClaimAdj - DENTALXCHANGE
                        //                - 131 chargeexceedsmax
                        //ClaimAdj - Pat 195 payment refund reason is 45 as well.
                        else if ((eobClaimAdj.ClaimAdjGroup == EEOBClaimAdjGroupType.EOBTransactionHandlingTypeCO &&
                         (eobClaimAdj.ClaimAdjReason.Equals(X12_ChargeExceedsMaximumAllowed)
                         || eobClaimAdj.ClaimAdjReason.Equals(X12_ChargeExceedsMaximumAllowed_OutdatedUse45)))
                         || eobClaimAdj.ClaimAdjReason.Equals(X12_ClaimSpecifiedNegotiatedDiscount)
                         || (eobClaimAdj.ClaimAdjGroup == EEOBClaimAdjGroupType.EOBTransactionHandlingTypeOA &&
                         eobClaimAdj.ClaimAdjReason.Equals(X12_PatientRefundAmount))
                        )
                        {
                            // Charge reductions are stored as negatives. An adjustment of 30.00
                            // adds -30.00 to its procedure when mapped, and always lowers
                            // AdjAmount by 30.00, so the aggregate is right even without a mapped
                            // procedure.
                            int iClaimProcID = GetMappedRallatoID(eobClaimAdj.EOBProcID);
                            if (iClaimProcID != 0)
                            {
                                claimPayment.AddAdjustment(iClaimProcID, eobClaimAdj.ClaimAdjAmount * decimal.MinusOne);
                            }
                            //this is needed to set the aggregate procedure for calculating allowed amount since maximiums and exedences are set to 0 on forward.
                            //disallowed amount is set in the estimates.
                            claimPayment.AdjAmount -= eobClaimAdj.ClaimAdjAmount;
                        }
                        //Procedure Payment for  because it includes paymenet but is written as procedureadjustment
                        //ClaimAdj - Dental X-change --NOTE estimates seem to be off by the amount of this update to
                        //                            - need to look into it further, could be a setup thing in analytics.
                        //ClaimAdj - 195 - payment recovered - this adjustment was is currently not being forwared due to
                        //created as an adjustment instead of an itemized payment - however if more elements are found this
                        //could be supportedby x12
                        else if ((eobClaimAdj.ClaimAdjGroup == EEOBClaimAdjGroupType.EOBTransactionHandlingTypeOA && eobClaimAdj.ClaimAdjReason.Equals("195")))
                        {
                            // Unlike the codes above, this amount keeps its sign, both per
                            // procedure and in AdjAmount.
                            int iClaimProcID = GetMappedRallatoID(eobClaimAdj.EOBProcID);
                            if (iClaimProcID != 0)
                            {
                                claimPayment.AddAdjustment(iClaimProcID, eobClaimAdj.ClaimAdjAmount);
                            }
                            claimPayment.AdjAmount += eobClaimAdj.ClaimAdjAmount;
                        }
                    }
                    //set payments
                    foreach (EOBClaimProc eobClaimProc in eobClaim.Procedures)
                    {
                        if (eobClaimProc.RallatoProcID != 0)
                        {
                            //negitmitates unmeetprovideradjustments NOTE could be because of Dependents and TC deductible zeroing.
                            if (eobClaimProc.ProcPmtAmt < decimal.Zero)
                            {
                                claimPayment.AddAdjustment(eobClaimProc.RallatoProcID, eobClaimProc.ProcPmtAmt);
                                //Negative adjustments are not returned by Carrier as part of ClaimAdjustments
                                claimPayment.AdjAmount += eobClaimProc.ProcPmtAmt;
                            }
                            else if (eobClaimProc.ProcPmtAmt > decimal.Zero 
                                && claimData.PaymentType != PaymentTypes.PRI_ADDITIONAL && claimData.PaymentType != PaymentTypes.SEC_ADDITIONAL)
                            {
                                claimPayment.AddAmount(eobClaimProc.RallatoProcID, eobClaimProc.ProcPmtAmt);
                                claimPayment.TotalAmount += eobClaimProc.ProcPmtAmt;
                            }
                            else
                            {
                                claimPayment.UnassignedAmount += eobClaimProc.ProcPmtAmt;
                                claimPayment.TotalAmount += eobClaimProc.ProcPmtAmt;
                            }
                        }
                        else //these could be overpayments, if so we need to adj the adjustments to balance.
                        {
                            if (eobClaimProc.ProcPmtAmt < decimal.Zero)
                            {
                                claimPayment.UnassignedAdjAmount += eobClaimProc.ProcPmtAmt;
                                claimPayment.AdjAmount += eobClaimProc.ProcPmtAmt;
                            }
                            else
                            {
                                claimPayment.UnassignedAmount += eobClaimProc.ProcPmtAmt;
                                claimPayment.TotalAmount += eobClaimProc.ProcPmtAmt;
                            }
                        }
                    }
                }

                //check for differences
                //NOTE if we add uses for eob dings claim payment will need to be updated accordingly and this code will need to changed.
                if (eobClaim.ClaimPayAmount < decimal.Zero)
                {
                    //I dont beleieve this can occur but would be a sign of a eob - dtxclaim alignment imballance
                    claimPayment.TotalAmount = decimal.Zero;
                    // A negative claim pay amount clears all payments and moves any gap into
                    // adjustments. For example, a pay amount of -50 with AdjAmount -30 gives
                    // UnassignedAdjAmount -20 and AdjAmount -50.
                    claimPayment.UnassignedAmount = decimal.Zero;
                    if (eobClaim.ClaimPayAmount != claimPayment.AdjAmount)
                    {
                        claimPayment.UnassignedAdjAmount = eobClaim.ClaimPayAmount - claimPayment.AdjAmount;
                        claimPayment.AdjAmount = eobClaim.ClaimPayAmount;
                    }
                }
                else if (claimPayment.TotalAmount < eobClaim.ClaimPayAmount)
                {
                    // Underpaid itemization, where the rest becomes unassigned. For example,
                    // TotalAmount 100 and a pay amount of 120 add 20 to UnassignedAmount, and
                    // TotalAmount becomes 120.
                    claimPayment.UnassignedAmount += eobClaim.ClaimPayAmount - claimPayment.TotalAmount;
                    claimPayment.TotalAmount = eobClaim.ClaimPayAmount;
                }
                else if (claimPayment.TotalAmount > eobClaim.ClaimPayAmount)
                {
                    // Overpaid itemization. The total is capped at the pay amount, the whole
                    // payment is treated as unassigned, and the reallocation flag is set. For
                    // example, 150 itemized against 120 gives TotalAmount 120 and UnassignedAmount
                    // 120.
                    claimPayment.TotalAmount = eobClaim.ClaimPayAmount;
                    claimPayment.bReallocateProviderInfo = true;
                    claimPayment.UnassignedAmount = eobClaim.ClaimPayAmount;
                }
                //I cant fathom a single instance of zero payment claim for a EOB 
                else if (claimPayment.UnassignedAmount == claimPayment.TotalAmount)
                {
                    // The totals match but none of the money was assigned to a procedure, so
                    // reallocation is flagged.
                    claimPayment.bReallocateProviderInfo = true;
                }
            }
            return claimPayment;
        }

        /// <summary>
        /// Returns 0 for EOB procedure id 0, or when the EOB procedure has no mapped claim
        /// procedure. Each call loads the EOB procedure again.
        /// </summary>
        private int GetMappedRallatoID(int iEOBProcID)
        {
            int iClaimProcID = 0;
            if (iEOBProcID != 0)
            {
                EOBClaimProc eobClaimProc = new EOBClaimProc(iEOBProcID);
                iClaimProcID = eobClaimProc.RallatoProcID;
            }
            return iClaimProcID;
        }

        /// <summary>
        /// Also used for claims view from a search of database - not mached to eob.
        /// </summary>
        /// <param name="claimData"></param>
        /// <returns></returns>
        public SortableBindingList<ProcedureData> GetProcedureList(AccountAPI.Data.ClaimData claimData)
        {
            SortableBindingList<ProcedureData> procedures = new SortableBindingList<ProcedureData>();
            if (claimData.EOBClaimID == 0)
            {
                using (Connection con = Manager.GetNewConnection())
                {
                    con.Open();
                    Claim claim = new Claim(claimData.ClaimID, con);
                    List<InsPaymentMapRecord> paymentMapRecords = con.GetEntities<InsPaymentMapRecord>("InsPaymentMapRecord.ByPlanOON", claim.InsID, 0);

                    foreach (ProcedureContainer procedure in claim.Procedures)
                    {
                        ProcedureData data = new ProcedureData();
                        SetProcedureData(data, procedure, claim, null, paymentMapRecords);
                        procedures.Add(data);
                    }
                }
            }
            return procedures;
        }

        /// <summary>
        /// Only primary dental claims get an estimator, cached by claim id. For every other claim
        /// type it returns null, and SetProcedureData then uses an estimate of 0.
        /// </summary>
        private IInsuranceEstimator GetInsuranceEstimator(Claim claim)
        {
            if (claim.InsType == EClaimInsType.PrimaryDentalClaim)
            {
                if (m_InsuranceEstimatior == null || m_InsuranceEstimatior.CaseId != claim.ClaimID)
                {
                    m_InsuranceEstimatior = new EstimateHelper(claim.PatientId, claim.ClaimID, InsEstimator.GuesEnums.GuestimateOptions.DontCalculateTreatmentPlan);
                }
                return m_InsuranceEstimatior;
            }
            return null;
        }

        /// <summary>
        /// Fills one procedure row. eobSupportClass is null when no EOB is involved, and then
        /// allowed and paid amounts come from the map records and the procedure itself.
        /// </summary>
        public void SetProcedureData(ProcedureData data, ProcedureContainer procedure, Claim claim, Rallato.AccountAPI.Payment.Batch.EobPaymentSupportClass eobSupportClass, List<InsPaymentMapRecord> insPaymentMapRecords)
        {
            IInsuranceEstimator estimator = GetInsuranceEstimator(claim);

            data.ProcedureID = procedure.ProcedureId;
            //the medical code is used for EDI systems
            if (claim.InsType == EClaimInsType.SecondaryDentalClaim || claim.InsType == EClaimInsType.SecondaryMedicalClaim)
            {
                data.Code = procedure.MedicalLog.AMACode;
            }
            else
            {
                data.Code = procedure.Code;
            }
            data.DateSent = procedure.Date;
            data.Description = procedure.Description;
            data.Provider = procedure.ProviderId;

            if (eobSupportClass != null)
            {
                // The EOB's allowed amount wins. The map record matched on the procedure code id
                // is used only when the EOB has none.
                data.AllowedAmt = eobSupportClass.GetEOB_AllowedAmount(procedure.Code);
                
                if(!data.AllowedAmt.HasValue)//Delta won't have an assigned EOB_ProcID to pull from EasyClaim EOB_Proc, so it will be null
                {
                    data.AllowedAmt = insPaymentMapRecords.FirstOrDefault(i => i.AdaCodeId == procedure.ProcedureCodeId)?.AllowedAmount;
                }
            }
            else
            {
                data.AllowedAmt = insPaymentMapRecords.FirstOrDefault(i => i.AdaCodeId == procedure.ProcedureCodeId)?.AllowedAmount;
            }
            //pre-authorizations only apply to primary insurance
            if (claim.InsType == EClaimInsType.PrimaryDentalClaim || claim.InsType == EClaimInsType.PrimaryMedicalClaim)
            {
                data.PreAuth = procedure.PrimPreAuthAmount;
                if (estimator != null)
                {
                    // Uses the primary estimate without the benefit maximum applied.
                    data.Estimate = estimator.GetProcedureEstData(procedure.ProcedureId)
                        .GetInsuranceEstimateWOutMax(EInsurancePosition.Primary);
                }
                else
                {
                    data.Estimate = 0;
                }

                decimal paymentAmount = new decimal();
                // The paid amount is chosen in order: the EOB payment for this code, then the
                // recorded primary payment, then the pre-authorization, then the estimate. For
                // example, with no EOB payment, a recorded payment of 0, PreAuth 0 and Estimate
                // 75, Paid becomes 75.
                if (eobSupportClass != null 
                    && eobSupportClass.GetEOB_PaymentAmount(out paymentAmount, procedure.Code))
                {
                    data.Paid = paymentAmount;
                }
                else
                {
                    if (procedure.PrimInsurancePaidAmount == 0)
                    {
                        //for queued claims the amount may be null so we take the Preauth amount.
                        if (data.PreAuth != 0)
                        {
                            data.Paid = data.PreAuth;
                        }
                        else
                        {
                            data.Paid = data.Estimate;
                        }
                    }
                    else
                    {
                        data.Paid = procedure.PrimInsurancePaidAmount;
                    }
                }
                // Update is false for primary dental rows and null for other claim types.
                // GetEOBProcedures may later set it to true.
                if (claim.InsType == EClaimInsType.PrimaryDentalClaim)
                {
                    data.Update = false;
                }
                else
                {
                    data.Update = null;
                }
            }
            else
            {
                // Secondary claims use the secondary pre-authorization and never show an estimate.
                data.PreAuth = procedure.ScPreAuthAmount;
                data.Estimate = decimal.Zero;
                decimal paymentAmount = new decimal();

                if(eobSupportClass != null
                   && eobSupportClass.GetEOB_PaymentAmount(out paymentAmount, procedure.Code))
                {
                    data.Paid = paymentAmount;
                }
                else
                {
                    data.Paid = procedure.SecInsPaidAmount;
                }
                data.Update = null;
            }
            data.Fee = procedure.Amount;
            data.Deductible = decimal.Zero;
            // Clears the row's dirty state after these assignments. Rows start with no deductible,
            // and GetEOBProcedures fills it from the EOB.
            data.ResetDirtyBit();
        }

        /// <summary>
        /// Reloads one row in place. Clearing the estimator forces new estimates even for the same
        /// claim id. A claim row returns false, unchanged, when its claim no longer loads. An EOB
        /// row always returns true and may rewrite the EOB as SetEOBClaimData does.
        /// </summary>
        public bool RefreshClaim(Data.ClaimData claimData, DateTime date, string bankNum, string checkNum)
        {
            bool result = false;
            //need to clear metadata refreshed
            m_InsuranceEstimatior = null;
            if (claimData != null)
            {
                if (claimData.EOBClaimID == 0)
                {
                    Claim claim = new Claim(claimData.ClaimID);
                    if (claim.ClaimID != 0)
                    {
                        SetClaimData(claimData, claim, true, date, bankNum, checkNum);
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    EOBClaim eobClaim = new EOBClaim(claimData.EOBClaimID);
                    SetEOBClaimData(claimData, eobClaim);
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Sums Paid over all rows and formats it with "N2" in the current culture. For example,
        /// 1234.5 gives "1,234.50" under US formatting. An empty list gives "0.00".
        /// </summary>
        public string CalculateTotal(SortableBindingList<ProcedureData> procedures)
        {
            decimal result;
            result = new decimal();
            foreach (ProcedureData data in procedures)
            {
                result = result + data.Paid;
            }
            return result.ToString("N2");
        }

        /// <summary>
        /// Resets every total, then counts rows. Every row that is not POSTED, whether PENDING or
        /// SKIPPED, counts as skipped and adds its Paid to skippedAmount. Adjustments are totalled
        /// only for posted rows.
        /// </summary>
        public void CalculatePaidClaimsTotal(SortableBindingList<AccountAPI.Data.ClaimData> claimList, ref int posted, ref int skipped, ref decimal paidAmount, ref decimal adjAmount, ref decimal skippedAmount)
        {
            posted = 0;
            skipped = 0;
            paidAmount = new decimal();
            skippedAmount = new decimal();
            adjAmount = new decimal();
            foreach (Data.ClaimData data in claimList)
            {
                if (data.PaidStatus == Data.PaidStatus.POSTED)
                {
                    posted++;
                    paidAmount = paidAmount + data.Paid;
                    adjAmount = adjAmount + data.Adjustment;
                }
                else
                {
                    skipped++;
                    skippedAmount = skippedAmount + data.Paid;
                }
            }
        }

        /// <summary>
        /// Splits the procedures' deductibles by type for the given claim. Rows with a zero
        /// deductible are skipped, and a deductible of any type other than the three listed is not
        /// counted. The claim is loaded again for each procedure that has a deductible.
        /// </summary>
        public void CalculateProcedureDeductibleTotals(int claimID, Rallato.AccountAPI.Data.SortableBindingList<ProcedureData> procedures, out decimal standard, out decimal preventive, out decimal other)
        {
            standard = new decimal();
            preventive = new decimal();
            other = new decimal();
            EDeductibleType eDedT;
            foreach (ProcedureData data in procedures)
            {
                if (data.Deductible != decimal.Zero)
                {
                    Claim tClaim = new Claim(claimID);
                    eDedT = tClaim.GetProceduresDeductibleType(data.ProcedureID);
                    if (eDedT == EDeductibleType.Standard)
                    {
                        standard = standard + data.Deductible;
                    }
                    else if (eDedT == EDeductibleType.Preventive)
                    {
                        preventive = preventive + data.Deductible;
                    }
                    else if (eDedT == EDeductibleType.Other)
                    {
                        other = other + data.Deductible;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first row whose EOB id or claim id equals iID, or null. Claim rows carry
        /// EOBClaimID 0, so searching EOB id 0 returns the first claim row.
        /// </summary>
        public Data.ClaimData FindClaim(SortableBindingList<Data.ClaimData> list, int iID, bool isEOBID)
        {
            foreach (AccountAPI.Data.ClaimData thisData in list)
            {
                //Found
                if (isEOBID)
                {
                    if (thisData.EOBClaimID == iID)
                    {
                        return thisData;
                    }
                }
                else
                {
                    if (thisData.ClaimID == iID)
                    {
                        return thisData;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same matching as FindClaim, but returns the position of the first match, or -1 when
        /// nothing matches.
        /// </summary>
        public int FindClaimIndex(SortableBindingList<Data.ClaimData> list, int iID, bool isEOBID)
        {
            for (int i = 0; i < list.Count(); i++)
            {
                AccountAPI.Data.ClaimData thisData = list[i];
                //Found
                if (isEOBID)
                {
                    if (thisData.EOBClaimID == iID)
                    {
                        return i;
                    }
                }
                else
                {
                    if (thisData.ClaimID == iID)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Empty text gives 0. Otherwise decimal.Parse reads the text in the current culture and
        /// throws FormatException for text it cannot read. A negative value also throws
        /// FormatException unless negativeOK is set.
        /// </summary>
        public Decimal ValidateStrAmount(String text, bool negativeOK)
        {
            if (text.Length != 0)
            {
                decimal dTemp = decimal.Parse(text);
                int iValue = (int)(dTemp * 100);
                if (!negativeOK)
                {
                    if (dTemp < decimal.Zero)
                    {
                        throw new System.FormatException("Negative value not allowed");
                    }
                }
                return dTemp;
            }
            return decimal.Zero;
        }

        public int GetIntFromStrAmount(String text, bool negativeOK)
        {
            // Validates the text, then converts it to whole hundredths. For example, "12.34" gives
            // 1234.
            return GetIntFromDecimalAmount(ValidateStrAmount(text, negativeOK));
        }

        public String GetStrFromIntAmount(int iAmount)
        {
            // Turns hundredths back into formatted text. For example, 1234 gives "12.34", and -5
            // gives "-0.05", using the current culture's "N2" format.
            return (decimal.Divide((decimal)iAmount, 100)).ToString("N2");
        }

        public int GetIntFromDecimalAmount(decimal amount)
        {
            // Casting decimal to int truncates toward zero, so 12.345 gives 1234 and -1.999 gives
            // -199. A product outside the int range throws OverflowException.
            return (int)(amount * 100);
        }

        public Decimal GetDecimalFromIntAmount(int amount)
        {
            // The exact inverse of whole-hundredth conversion. For example, 1234 gives 12.34.
            return decimal.Divide((decimal)amount, 100); ;
        }

        public int FindEOBByClaim(AccountAPI.Data.ClaimData claimData)
        {
            return 0;
        }
        /// <summary>
        /// Read by SetClaimData on every row, so set it before loading claims if carrier names are
        /// needed.
        /// </summary>
        public bool IncludeInsCarrierInClaimData
        {
            get { return m_IncludeInsCarrier; }
            set { m_IncludeInsCarrier = value; }
        }

        /// <summary>
        /// Returns a copy of the saved search. Changing the copy's scalar fields does not change
        /// this manager.
        /// </summary>
        public CURRENT_PENDING_CLAIMS_DISPLAY GetPendingClaimsDisplay()
        {
            return m_CurrentClaimsDisplay;
        }

        /// <summary>
        /// The listed process statuses are payment, denial, mapping or adjustment outcomes and
        /// count as not informational. A reversal of a previous payment, and any status not listed,
        /// is treated as informational.
        /// </summary>
        private bool IsInformationEOB(Rallato.Common.Claims.EEOBProcessStatusType statusCode)
        {
            bool infoEOB = true;
            switch (statusCode)
            {
                case EEOBProcessStatusType.EOBProcessStatusPrimary:
                case EEOBProcessStatusType.EOBProcessStatusSecondary:
                case EEOBProcessStatusType.ProcedureNotMapped:
                case EEOBProcessStatusType.EOBDenied:
                case EEOBProcessStatusType.EOBProcessStatusPrimaryForwarded:
                case EEOBProcessStatusType.EOBProcessStatusSecondaryForwarded:
                case EEOBProcessStatusType.ProcedureNotMappedSecondary:
                case EEOBProcessStatusType.ProviderAdjustment:
                    infoEOB = false;
                    break;
                case EEOBProcessStatusType.EOBProcessStatusReversalOfPrevPayment:
                default: 
                    infoEOB = true;
                    break;
            }
            return infoEOB;
        }
    }
}
