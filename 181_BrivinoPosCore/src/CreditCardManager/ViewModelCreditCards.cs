/*
 * One row in the saved-card manager. The display strings come from CreditCardConverter. The token,
 * token id, consent id and data id are what the delete and consent commands need.
 */
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.CreditCardManager
{
    public class ViewModelCreditCards
    {
        public string LastFour { get; set; }

        public string ExpirationDate { get; set; }

        public CreditCardType CardType { get; set; }

        public int CreditCardTokenId { get; set; }

        public string Token { get; set; }

        public int SavedConsentId { get; set; }

        public string Status { get; set; }

        public IDataId DataId { get; set; }
    }
}
