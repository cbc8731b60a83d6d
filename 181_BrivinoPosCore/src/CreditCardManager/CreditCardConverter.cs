/*
 * Converts stored card-token records, or a single fresh tokenization response, into rows for the
 * saved-card manager. Both paths share the same helpers. The last four digits are masked, and the
 * expiry is formatted as zero-padded month and year. Each row also gets a status derived from its
 * token and expiry. The file also declares the presenter contract that opens the manager dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.CreditCardManager
{

    /// <summary>
    /// Implemented by CreditCardManagerPresenter, which builds the view model from these arguments
    /// and shows it.
    /// </summary>
    public interface ICreditCardManagerPresenter
    {
        void ShowDialog(List<CreditCardTokenData> tokenizedCards, PatientData guarantorData, IDataId dataId);
    }

    public static class CreditCardConverter
    {
        public static List<ViewModelCreditCards> ConvertViewModelCreditCards(List<CreditCardTokenData> tokenizedCards)
        {
            return tokenizedCards.Select(creditCardTokenData => new ViewModelCreditCards
            {
                CardType = creditCardTokenData.CardType,
                ExpirationDate = FormatDate(creditCardTokenData.ExpirationDate),
                LastFour = FormatLastFour(creditCardTokenData.LastFour),
                CreditCardTokenId = creditCardTokenData.CreditCardTokenId,
                Token = creditCardTokenData.Token,
                SavedConsentId = creditCardTokenData.SavedConsentId,
                Status = GetStatus(creditCardTokenData.ExpirationDate, creditCardTokenData.Token),
                DataId = creditCardTokenData.DataId

            }).ToList();
        }

        /// <summary>
        /// The status comes from the response's own token and expiry, just as for stored records.
        /// </summary>
        public static ViewModelCreditCards ConvertTokenizedCardToViewModelCard(IDataId dataId, TokenizedCardResponse tokenizedCardResponse)
        {
            return new ViewModelCreditCards
           {
               CreditCardTokenId = tokenizedCardResponse.CreditCardTokenId,
               CardType = tokenizedCardResponse.CardType,
               ExpirationDate = FormatDate(tokenizedCardResponse.ExpirationDate),
               LastFour = FormatLastFour(tokenizedCardResponse.LastFour),
               Token = tokenizedCardResponse.Token,
               SavedConsentId = tokenizedCardResponse.ConsentId,
               Status = GetStatus(tokenizedCardResponse.ExpirationDate, tokenizedCardResponse.Token),
               DataId = dataId
           };
        }

        /// <summary>
        /// Month 7 of year 45 gives "07/0045"; both parts are left-padded with zeros.
        /// </summary>
        private static string FormatDate(DateTime date)
        {
            return date.Month.ToString().PadLeft(2, '0') + "/" + date.Year.ToString().PadLeft(4, '0');
        }

        /// <summary>
        /// Prepends twelve asterisks, so "1234" becomes "************1234"; a null input leaves
        /// only the asterisks.
        /// </summary>
        private static string FormatLastFour(string lastFour)
        {
            return "************" + lastFour;
        }

        /// <summary>
        /// The token check comes first, so a card with no token reads "Removed" even when its date
        /// has also passed.
        /// </summary>
        private static string GetStatus(DateTime expirationDate, string token)
        {
            if (string.IsNullOrEmpty(token))
                return "Removed";
            else if (IsCardExpired(expirationDate))
                return "Expired";
            else
                return "Active";
        }

        /// <summary>
        /// Compares only year and month against the local clock, so a card expiring in the current
        /// month is still active until the month ends.
        /// </summary>
        private static bool IsCardExpired(DateTime expirationDate)
        {
            if (expirationDate.Year < DateTime.Now.Year)
                return true;

            else if (expirationDate.Year == DateTime.Now.Year)
                return expirationDate.Month < DateTime.Now.Month;

            else
                return false;
        }
    }
}
