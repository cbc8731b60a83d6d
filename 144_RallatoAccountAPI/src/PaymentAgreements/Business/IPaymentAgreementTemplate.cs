/*
 * Defines a payment agreement template with a read-only id, a name and its charge settings. The
 * DisplayName attributes give each charge property display text, such as "Finance Charge %". Save
 * and Delete each return a bool.
 */
using System.ComponentModel;

namespace Rallato.AccountAPI.PaymentAgreements.Business
{
    public interface IPaymentAgreementTemplate
    {
        int Id { get; }

        string Name { get; set; }

        [DisplayName("Finance Charge %")]
        decimal FinChargePercent { get; set; }

        [DisplayName("Late Charge %")]
        decimal LateChargePercent { get; set; }

        [DisplayName("Min Balance")]
        decimal MinBalanceToCharge { get; set; }

        [DisplayName("Min Late Charge")]
        decimal MinLateCharge { get; set; }

        [DisplayName("Grace Period")]
        int GracePeriod { get; set; }

        bool Save();

        bool Delete();
    }
}
