namespace Rallato.POAssist.Finance
{
    public partial class PaymentAgreementWithDataRecord
    {
        /// <summary>
        /// Shows the agreement with this remaining balance (the Payment Agreement Manager's edited
        /// cell); the view's rows are not written, and a new AsOfDate works the balance out again.
        /// </summary>
        public void SetRemainingBalance(decimal remainingBalance)
        {
            Info.RemainingBal = remainingBalance;
        }
    }
}
