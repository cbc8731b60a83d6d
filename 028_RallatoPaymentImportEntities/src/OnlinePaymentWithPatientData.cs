/*
 * Extends OnlinePayment with the patient's name, address, phone and email, filled from mapped
 * columns. IOnlinePaymentDao.LoadPaymentsAndPatientData returns it.
 */
using Rallato.Persist;

namespace Rallato.PaymentImport.Entities
{
    public class OnlinePaymentWithPatientData : OnlinePayment
    {
        /// <summary>
        /// These properties have a ColumnMapping but, unlike the base class properties, no
        /// DataMember attribute.
        /// </summary>
        [ColumnMapping("LastName")]
        public string PatientLastName { get; set; }

        [ColumnMapping("FirstName")]
        public string PatientFirstName { get; set; }

        [ColumnMapping("MI")]
        public string PatientMI { get; set; }

        [ColumnMapping("Street1")]
        public string AddressStreet1 { get; set; }

        [ColumnMapping("Street2")]
        public string AddressStreet2 { get; set; }

        [ColumnMapping("City")]
        public string AddressCity { get; set; }

        [ColumnMapping("State")]
        public string AddressState { get; set; }

        [ColumnMapping("zipcode")]
        public string AddressZip { get; set; }

        /// <summary>
        /// PhoneNumber is read from the column named pager, and Email is read from emailaddr.
        /// </summary>
        [ColumnMapping("pager")]
        public string PhoneNumber { get; set; }

        [ColumnMapping("emailaddr")]
        public string Email { get; set; }
    }
}
