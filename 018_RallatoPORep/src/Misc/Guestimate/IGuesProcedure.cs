using System;
using Rallato.Common.Insurance;
using Rallato.Common.Progress;

namespace Rallato.PORep.Misc.Guestimate
{
    /// <summary>
    /// What can be done with an procedure
    /// </summary>
    public interface IGuesProcedure
    {
        /// <summary>
        /// DEPRECATED - DO NOT USE
        /// </summary>
        /// <remarks>Use Rallato.Common.Building.DateChanged() instead</remarks>
        bool DataIsStale { get; }

        /// <summary>
        /// id of the patient this procedure belongs to
        /// </summary>
        int PatId { get; }

        /// <summary>
        /// Procedure Id
        /// </summary>
        int ProcedureId { get; }

        /// <summary>
        /// guarantor id of this procedure
        /// </summary>
        int GuarId { get; }

        /// <summary>
        /// chart status of the procedure
        /// </summary>
        EChartStatus ChartStatus { get; }

        /// <summary>
        /// pre-auth status of the procedure
        /// </summary>
        EPreAuthStatus AuthStatus { get; }

        /// <summary>
        /// Date performed
        /// </summary>
        DateTime Date { get; }

        /// <summary>
        /// Date of claim
        /// </summary>
        /// <remarks>changes to the date of the procedure need to be reflected here as well</remarks>
        DateTime DateOfClaim { get; }

        /// <summary>
        /// Date of primary claim
        /// </summary>
        DateTime DateofclaimPrim { get; set; }

        /// <summary>
        /// Date of secondary claim
        /// </summary>
        DateTime DateofclaimSec { get; set; }

        /// <summary>
        /// Provider Id of the Doctor who performed this procedure
        /// </summary>
        string ProviderId { get; }

        /// <summary>
        /// id of the adacode in the database
        /// </summary>
        int ProcCodeId { get; }

        /// <summary>
        /// id of the claim on the server
        /// </summary>
        int ClaimId { get; }

        /// <summary>
        /// id of the pre-auth documentation on the server
        /// </summary>
        int PreauthId { get; }

        /// <summary>
        /// ADA code of the procedure
        /// </summary>
        string AdaCode { get; }

        /// <summary>
        /// Amount paid on the primary claim for the procedure
        /// </summary>
        decimal AmtPInsPaid { get; }

        /// <summary>
        /// Amount paid on the secondary claim for the procedure
        /// </summary>
        decimal AmtSInsPaid { get; }

        /// <summary>
        /// gets the pre-auth amount as of the last external change to the case.
        /// </summary>
        /// <param name="pos"></param>
        /// <returns>...</returns>
        decimal GetAmtPreAuth(EInsurancePosition pos);

        /// <summary>
        /// Amount of the charge for the procedure
        /// </summary>
        decimal Amount { get; }

        /// <summary>
        /// primary pre-auth amount
        /// </summary>
        decimal PrPreAuthAmt { get; }

        /// <summary>
        /// secondary pre-auth amount
        /// </summary>
        decimal ScPreAuthAmt { get; }

        /// <summary>
        /// The secondary pre-auth amount is also exposed split into whole dollars and cents as
        /// shorts, so each part is limited to the short range.
        /// </summary>
        short ScPreAuthDollars { get; }
        /// <summary>
        /// Cents is expected to stay within 0 to 99 beside the dollar part.
        /// </summary>
        short ScPreAuthCents { get; }

        /// <summary>
        /// DEPRECATED - DO NOT USE
        /// </summary>
        EPreAuthStatus AuthStatus2 { get; }

    /// <summary>
        /// determine the pre-auth status based on the insurance position
        /// </summary>
        /// <param name="pos"></param>
        /// <returns>procedures pre-auth status</returns>
        EPreAuthStatus GetAuthStatus(EInsurancePosition pos);

        /// <summary>
        /// primary tooth number
        /// </summary>
        short RangeStart { get; }

        /// <summary>
        /// Flag to determine whether we should ignore the insurance information
        /// for this procedure
        /// </summary>
        bool DonotBillIns { get; }

        /// <summary>
        /// Id of the treatment case, this procedure
        /// belongs to or 0 if current insurance
        /// </summary>
        int TxCaseId { get; }

        /// <summary>
        /// Visit number of this procedure within the
        /// Treatment case
        /// range:[1..9]
        /// </summary>
        short TxCaseVistNumber { get; }

        /// <summary>
        /// Wether the primary insurance claim has been created. This is used to determine if we need to recreate the claim for item swapping
        /// </summary>
        bool PrimaryInsCreated { get; set; }

        /// <summary>
        /// Wether the primary claim is completely paid, this is used to determine if we should swap items
        /// </summary>
        bool PrimaryInsPaid { get; set; }

        /// <summary>
        /// Secondary insurance claim
        /// </summary>
        bool SecondaryInsCreated { get; set; }

        /// <summary>
        /// wether the secondary claim is completely paid, this is ued to determin if we should swap items
        /// </summary>
        bool SecondaryInsPaid { get; set; }

        /// <summary>
        /// Amount of the primary insurance that is "left over" in case of item swapping
        /// </summary>
        decimal OrphanPrimInsAmt { get; set; }

        /// <summary>
        /// Amount of the secondary insurance that is "left over" in case of item swapping
        /// </summary>
        decimal OrphanSecInsAmt { get; set; }

        /// <summary>
        /// Wether a primary claim has been orphaned i.e. it should be billed to guarantor
        /// </summary>
        bool OrphanedPrim { get; set; }

        /// <summary>
        /// Wether the secondary claim has been orphaned -- miss placing a charge that should be insurance
        /// </summary>
        bool OrphanedSec { get; set; }

        /// <summary>
        /// The total amount received to date for this procedure
        /// </summary>
        /// <remarks>private payments + sum of insurances payments</remarks>
        decimal TotalReceived { get; set; }

    }

}
