/*
 * Builds the card manager's view model from token records, guarantor data and the data id, then
 * hands it to the view to display.
 */
using System.Collections.Generic;
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.CreditCardManager
{
    public class CreditCardManagerPresenter : ICreditCardManagerPresenter
    {
        private readonly ICreditCardManagerView creditCardManagerView;

        public CreditCardManagerPresenter(ICreditCardManagerView creditCardManagerView)
        {
            this.creditCardManagerView = creditCardManagerView;
        }

        public void ShowDialog(List<CreditCardTokenData> tokenizedCards, PatientData guarantorData, IDataId dataId)
        {
            var viewModel = CreateCreditCardManagerViewModel(tokenizedCards, guarantorData, dataId);
            creditCardManagerView.View(viewModel);
        }

        /// <summary>
        /// The view is passed in as the view model's invoker. GuarantorData must not be null,
        /// because the title reads PatientName from it.
        /// </summary>
        protected CreditCardManagerViewModel CreateCreditCardManagerViewModel(List<CreditCardTokenData> tokenizedCards, PatientData guarantorData, IDataId dataId)
        {
            return new CreditCardManagerViewModel(creditCardManagerView)
            {
                TokenizedCards = CreditCardConverter.ConvertViewModelCreditCards(tokenizedCards),
                GuarantorData = guarantorData,
                Title = FormatTitle(guarantorData.PatientName),
                DataId = dataId
            };
        }

        /// <summary>
        /// A guarantor named "Smith" gives "Saved Credit Cards - Family of Smith".
        /// </summary>
        private string FormatTitle(string patientName)
        {
            return "Saved Credit Cards - Family of " + patientName;
        }
    }
}
