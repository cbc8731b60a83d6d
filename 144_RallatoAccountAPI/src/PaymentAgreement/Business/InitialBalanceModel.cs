/*
 * Result of InitialBalanceAgingCalculator: the four bracket amounts after credit netting, with
 * their sum as TotalBalance.
 */
namespace Rallato.AccountAPI.PaymentAgreement.Business
{
    public class InitialBalanceModel
    {
        public decimal Aging0to30 { get; set; }
        public decimal Aging31to60 { get; set; }
        public decimal Aging61to90 { get; set; }
        public decimal Aging91plus { get; set; }
        public decimal TotalBalance { get; set; }
    }
}
