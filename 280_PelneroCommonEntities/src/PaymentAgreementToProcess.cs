/*
 * Carries what is needed to charge one payment agreement: guarantor id and names, the stored
 * card's token, type, last four digits and expiration, the due date, and the payment, past-due and
 * to-charge amounts.
 */
using System;

namespace Pelnero.Common.Entities
{
    public class PaymentAgreementToProcess
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Name_LFM { get; set; }
        public byte CardType { get; set; }
        public string LastFour { get; set; }
        public DateTime Expiration { get; set; }
        public decimal PaymentAmount { get; set; }
        public decimal AmountPastDue { get; set; }
        public decimal AmountToCharge { get; set; }
        public int AgreementId { get; set; }
        public string Token { get; set; }
        public int Guarid { get; set; }
        public DateTime DueDate { get; set; }
    }
}
