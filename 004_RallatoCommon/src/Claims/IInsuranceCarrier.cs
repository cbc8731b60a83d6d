/*
 * Read-only carrier data used on claims: company name, payer, group and carrier numbers, address,
 * fee schedule, claim options and validity.
 */
namespace Rallato.Common.Claims
{
    public interface IInsuranceCarrier
    {
        string CompanyName { get; }
        short AltProcedureCodeId{get;}
        string GroupNum { get; }
        string PayerId { get; }
        string GroupName { get; }
        string CarrierIdNumber { get; }
        string CompanyStreet { get; }
        string CompanyStreet2 { get; }
        string CompanyCity { get; }
        string CompanyZip { get; }
        string CompanyState { get; }
        int CarrierId { get; }
        string SourceOfPayment { get; }
        int FeeSchedule { get; }
        /// <summary>
        /// A bit field that holds a print flag and an electronic-send flag in one int.
        /// </summary>
        int ClaimOptions { get; }//one bit for Print, one for SendElectronically
        bool IsValid { get; }
    }
}
