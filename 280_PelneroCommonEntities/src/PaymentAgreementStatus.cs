/*
 * Reports one payment agreement's processing outcome with an accompanying message.
 */
namespace Pelnero.Common.Entities
{
    public class PaymentAgreementStatus
    {
        public int AgreementId { get; set; }
        public ProcessStatus Status { get; set; }
        public string Message { get; set; }
    }
}
