/*
 * Reads every payment type record and maps each one to a plain PaymentType carrying its
 * description, id and DorroRix flag.
 */
using System.Collections.Generic;
using System.Linq;
using Rallato.PORep.Finance;
using Rallato.Persist;
using Brivino.Pos.Core.Settings;
using Brivino.Pos.Entities;

namespace Pelnero.DorroRix.DataAccess
{
    public class PaymentTypeDao : IPaymentTypeDao
    {
        /// <summary>
        /// Returns every payment type record, whether or not DorroRixPayment is set; filtering is
        /// left to callers.
        /// </summary>
        public List<IPaymentType> Load()
        {
            return LoadPaymentTypes();
        }

        private List<IPaymentType> LoadPaymentTypes()
        {
            // ToList runs the query at once, so the returned list does not depend on the record
            // collection afterwards; Cast widens each PaymentType to IPaymentType to fit the
            // return type.
            return EntityCollection<PaymentTypeRecord>.LoadAll().Select(paymentTypeRecord => new PaymentType
            {
                DorroRixPayment = paymentTypeRecord.DorroRixPayment,
                Description = paymentTypeRecord.Description,
                Id = paymentTypeRecord.Id
            }).Cast<IPaymentType>().ToList();
        }
    }

    /// <summary>
    /// Plain settable data holder with no logic; Id is a byte.
    /// </summary>
    public class PaymentType : IPaymentType
    {
        public string Description { get; set; }

        public byte Id { get; set; }

        public bool DorroRixPayment { get; set; }
    }
}
