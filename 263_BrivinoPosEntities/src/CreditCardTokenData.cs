/*
 * Holds one saved card token, the item type of the lists in AddCreditCardResult and
 * DeleteTokenResponse, with card details, consent id, creation date and a data reference.
 */
using System;
using Brivino.Core.Entities;

namespace Brivino.Pos.Entities
{
    public class CreditCardTokenData
    {
        public CreditCardType CardType { get; set; }
        public string LastFour { get; set; }
        public DateTime ExpirationDate { get; set; }
        public int CreditCardTokenId { get; set; }
        public string Token { get; set; }
        public int SavedConsentId { get; set; }
        public DateTime CreateDate { get; set; }
        public IDataId DataId { get; set; }
    }
}
