/*
 * Loads every PaymentAgreementWithDataRecord through EntityCollection.LoadAll, with no filter, and
 * returns them as a list of IPaymentAgreementWithData.
 */
namespace Pelnero.DataAccess.Faircom
{
    using System.Collections.Generic;
    using System.Linq;

    using Pelnero.Common.DataAccess;
    using Pelnero.Common.Entities;
    
    using Rallato.Persist;
    using Rallato.POAssist.Finance;

    public class PaymentAgreementsDao : IPaymentAgreementsDao
    {
        public List<IPaymentAgreementWithData> Load()
        {
            return EntityCollection<PaymentAgreementWithDataRecord>.LoadAll().ToList<IPaymentAgreementWithData>();
        }
    }
}
