/*
 * Gathers what a text payment request needs: a data id, the guarantor's name and phone numbers,
 * the guarantor's family portion, and the family's patients.
 */
using System.Collections.Generic;
using Rallato.POAssist;
using Brivino.Core.Entities;

namespace Rallato.RequestToPay.Entities
{
    public class SendPaymentRequestByTextModel
    {
        public IDataId DataId { get; set; }
        public string GuarantorName { get; set; }
        public string MobilePhoneNumber { get; set; }
        /// <summary>
        /// A decimal, so currency amounts avoid binary floating-point rounding.
        /// </summary>
        public decimal GuarantorFamilyPortion { get; set; }
        public string HomePhoneNumber { get; set; }
        public string WorkPhoneNumber { get; set; }
        public string OtherPhoneNumber { get; set; }
        public IEnumerable<Patient> FamilyList { get; set; }

    }
}
