/*
 * Backs the saved-card manager dialog. Its commands are created on first access and cached.
 * Deleting calls DeleteSavedCardController and, on success, replaces the card list with the tokens
 * in the response. Adding calls AddCreditCardController, appends the new card and raises
 * CreditCardTokenAddedEvent with its token id. The remaining commands open a saved consent form or
 * close the view. DataId and GuarantorData must be set before adding, since both are passed to the
 * controller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Brivino.Core.Entities;
using Brivino.Gui.Mvvm;
using Brivino.Pos.Core.AddCreditCard;
using Brivino.Pos.Core.DeleteSavedCard;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.CreditCardManager
{
    public class CreditCardManagerViewModel : BaseViewModel
    {
        private ICommand deleteCard;
        private ICommand addCard;
        private ICommand viewSignedConsent;
        private ICommand closeCommand;

        public PatientData GuarantorData { get; set; }

        public string Title { get; set; }

        public List<ViewModelCreditCards> TokenizedCards { get; set; }

        public ICommand DeleteCardCommand => deleteCard ?? (deleteCard = CommandFactory.Make<string>(DeleteCard));

        /// <summary>
        /// The command parameter is the card's token; Find returns the first row whose Token equals
        /// it.
        /// </summary>
        private void DeleteCard(string token)
        {
            var creditCard = TokenizedCards.Find(c => c.Token == token);

            var controller = DeleteSavedCardController.Factory.Make();
            var deleteTokenResponse = controller.Execute(creditCard.DataId, token, creditCard.CreditCardTokenId);
            if (deleteTokenResponse.Success)
            {
                // The whole list is replaced with the tokens from the response, so statuses are
                // recomputed from the returned data.
                TokenizedCards = CreditCardConverter.ConvertViewModelCreditCards(deleteTokenResponse.CreditCardTokens);
            }
        }

        public ICommand AddCardCommand => addCard ?? (addCard = CommandFactory.Make(AddCard));

        private void AddCard()
        {
            var controller = AddCreditCardController.Factory.Make();
            var tokenizedCardResponse = controller.Execute(DataId, GuarantorData);
            if (tokenizedCardResponse.IsSuccessful)
            {
                var viewModelCreditCards = CreditCardConverter.ConvertTokenizedCardToViewModelCard(DataId, tokenizedCardResponse);
                // On success the row is added to the existing list in place; on failure nothing
                // changes.
                TokenizedCards.Add(viewModelCreditCards);
                OnCreditCardAdded(new CreditCardTokenAddedEventArgs(viewModelCreditCards.CreditCardTokenId));
            }
        }

        public IDataId DataId { get; set; }

        /// <summary>
        /// Raised only after a successful add, carrying the new CreditCardTokenId.
        /// </summary>
        public event EventHandler<CreditCardTokenAddedEventArgs> CreditCardTokenAddedEvent;
        protected virtual void OnCreditCardAdded(CreditCardTokenAddedEventArgs e)
        {
            CreditCardTokenAddedEvent?.Invoke(this, e);
        }

        public class CreditCardTokenAddedEventArgs : EventArgs
        {
            public CreditCardTokenAddedEventArgs(int creditCardTokenId)
            {
                CreditCardTokenId = creditCardTokenId;
            }

            public int CreditCardTokenId { get; set; }
        }

        public ICommand ViewSignedConsentCommand => viewSignedConsent ?? (viewSignedConsent = CommandFactory.Make<int>(ViewSignedConsent));

        /// <summary>
        /// The parameter is the row's SavedConsentId; the controller comes from
        /// ViewSavedConsentController.Factory, which must be assigned first.
        /// </summary>
        private void ViewSignedConsent(int savedConsentId)
        {
            var viewSaveConsentController = ViewSavedConsentController.Factory.Make();
            viewSaveConsentController.Execute(savedConsentId);
        }

        public ICommand CloseCommand => closeCommand ?? (closeCommand = CommandFactory.Make<IClosable>(Close));

        /// <summary>
        /// The bound view itself is the command parameter, so the command keeps no view reference.
        /// </summary>
        private static void Close(IClosable view)
        {
            view.CloseView();
        }

        public CreditCardManagerViewModel(IInvoker view) : base(view)
        {
        }
    }
}
