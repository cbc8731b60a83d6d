/*
 * Stores and retrieves tokenized credit cards for a guarantor, mapping between card token records
 * and the CreditCardTokenData objects that callers use. Loads key on the patient ID carried by a
 * DorroRixDataId, and any other IDataId gives an empty list. Deleting a token also clears it from
 * the guarantor's payment agreement when that agreement points at it, all on one connection that
 * commits only when both steps succeed.
 */
using System.Collections.Generic;
using System.Linq;
using Rallato.Common;
using Rallato.POAssist.Finance;
using Rallato.PORep.Finance;
using Brivino.Core.Entities;
using Brivino.Pos.Core.TokenizeCreditCard;
using Brivino.Pos.Entities;

namespace Pelnero.DataAccess.Faircom
{
    public class CreditCardTokenDao : ICreditCardTokenDao
    {
        /// <summary>
        /// Records the token with the current local time as CreateDate and returns the same
        /// response object. IsSuccessful is set from the insert, and CreditCardTokenId is read
        /// after the insert; the card type is converted between the two enums by numeric value.
        /// </summary>
        public TokenizedCardResponse Save(TokenizedCardResponse response)
        {
            var creditCardTokenRecord = new CreditCardTokenRecord
            {
                CreateDate = System.DateTime.Now,
                Token = response.Token,
                GuarId = response.GuarId,
                LastFour = response.LastFour,
                ExpirationDate = response.ExpirationDate,
                CreditCardType = (Rallato.Common.CreditCard.CreditCardType)response.CardType,
                ConsentId = response.ConsentId
            };

            response.IsSuccessful = creditCardTokenRecord.Insert();
            response.CreditCardTokenId = creditCardTokenRecord.CreditCardTokenId;

            return response;
        }

        public virtual List<CreditCardTokenData> LoadSavedCards(IDataId dataId)
        {
            // Only DorroRixDataId identifies a guarantor. Any other identifier type, or null,
            // gives an empty list.
            var dorroRixDataId = dataId as DorroRixDataId;
            return dorroRixDataId != null ? ConvertFromPoRep(CreditCardTokenRecord.LoadByGuarId(dorroRixDataId.PatientId)) : new List<CreditCardTokenData>();
        }

        /// <summary>
        /// If the guarantor's payment agreement points at this token, that link is reset to 0
        /// first. A failure there or in the delete rolls back and returns false. Identifiers other
        /// than DorroRixDataId skip the agreement step but still delete the token.
        /// </summary>
        public bool DeleteToken(IDataId dataId, int tokenId)
        {
            using (var connection = new Rallato.Persist.Core.Manager().CreateConnection())
            {
                connection.Open(true);

                if (dataId is DorroRixDataId dorroRixDataId)
                {
                    var paymentAgreement = new PaymentAgreement(dorroRixDataId.PatientId);
                    if (paymentAgreement.CreditCardTokenId == tokenId)
                    {
                        paymentAgreement.CreditCardTokenId = 0;
                        var updateResult = paymentAgreement.DbUpdate(connection);
                        if (!updateResult.OperationSuccessful)
                        {
                            connection.Rollback();
                            return false;
                        }
                    }
                }

                if (!CreditCardTokenRecord.DeleteToken(connection, tokenId))
                {
                    connection.Rollback();
                    return false;
                }
                connection.Commit();
                return true;
            }
        }

        /// <summary>
        /// Same guard as LoadSavedCards, but the record query returns only active cards.
        /// </summary>
        public List<CreditCardTokenData> LoadActiveCards(IDataId dataId)
        {
            var dorroRixDataId = dataId as DorroRixDataId;
            return dorroRixDataId != null ? ConvertFromPoRep(CreditCardTokenRecord.LoadActiveCardsByGuarId(dorroRixDataId.PatientId)) : new List<CreditCardTokenData>();
        }

        /// <summary>
        /// Maps each record one to one, in order, and rebuilds DataId from GuarId as a
        /// DorroRixDataId, so the results can be passed back to the load and delete methods.
        /// </summary>
        protected List<CreditCardTokenData> ConvertFromPoRep(List<CreditCardTokenRecord> creditCardTokenRecords)
        {
            return creditCardTokenRecords.Select(creditCardTokenRecord => new CreditCardTokenData
            {
                CreateDate = creditCardTokenRecord.CreateDate,
                CardType = (CreditCardType)creditCardTokenRecord.CreditCardType,
                LastFour = creditCardTokenRecord.LastFour,
                ExpirationDate = creditCardTokenRecord.ExpirationDate,
                CreditCardTokenId = creditCardTokenRecord.CreditCardTokenId,
                Token = creditCardTokenRecord.Token,
                SavedConsentId = creditCardTokenRecord.ConsentId,
                DataId = new DorroRixDataId
                {
                    PatientId = creditCardTokenRecord.GuarId
                }
            }).ToList();
        }
    }
}
