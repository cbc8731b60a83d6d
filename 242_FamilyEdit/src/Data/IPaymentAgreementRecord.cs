/*
 * Describes a guarantor's payment agreement: date, balance and existence flag are read-only, and
 * only GuarId can be changed before Update or Delete.
 */
using System;
using Rallato.Persist.Common;

namespace FamilyEdit.Data
{
    public interface IPaymentAgreementRecord
    {
        DateTime AgreementDate { get; }

        int GuarId { get; set; }

        decimal PABalance { get; }

        bool HasAgreement { get; }

        bool Delete(IConnection con);

        bool Update(IConnection con);
    }
}
