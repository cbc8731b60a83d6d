/*
 * Forwards an add-card request for a data id and guarantor to the injected use case and returns
 * its tokenized-card response. The static Factory lets callers, such as the card manager view
 * model, create the controller without building its dependencies.
 */
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.AddCreditCard
{
    public class AddCreditCardController
    {
        /// <summary>
        /// Must be assigned before CreditCardManagerViewModel.AddCard runs, which calls
        /// Factory.Make().
        /// </summary>
        public static IFactory<AddCreditCardController> Factory { get; set; }

        private readonly IAddCreditCardUseCase addCreditCardUseCase;

        public AddCreditCardController(IAddCreditCardUseCase addCreditCardUseCase)
        {
            this.addCreditCardUseCase = addCreditCardUseCase;
        }

        public TokenizedCardResponse Execute(IDataId dataId, PatientData guarantorData)
        {
            return addCreditCardUseCase.Execute(dataId, guarantorData);
        }
    }

    public interface IAddCreditCardUseCase
    {
        TokenizedCardResponse Execute(IDataId dataId, PatientData patientData);
    }
}
