/*
 * Opens the saved-card manager. It loads the saved cards for a data id, then loads the guarantor's
 * patient data, then asks the presenter to show the dialog with both. An exception from any of
 * these steps is logged and shown to the user as an error message instead of propagating. If a
 * load fails, the dialog is not opened.
 */
using System;
using Brivino.Core;
using Brivino.Core.Entities;
using Brivino.Logging;
using Brivino.Pos.Core.Patient;
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.CreditCardManager
{
    public class CreditCardManagerUseCase
    {
        private readonly ICreditCardManagerPresenter creditCardManagerPresenter;
        private readonly TokenizeCreditCard.ICreditCardTokenDao creditCardTokenDao;
        private readonly IPatientDao patientDao;
        private readonly IMessagePresenter messagePresenter;
        private readonly ILog log = Logging.Logging.MakeLogger(typeof(CreditCardManagerUseCase));

        public CreditCardManagerUseCase(ICreditCardManagerPresenter creditCardManagerPresenter, TokenizeCreditCard.ICreditCardTokenDao creditCardTokenDao, IPatientDao patientDao, IMessagePresenter messagePresenter)
        {
            this.creditCardManagerPresenter = creditCardManagerPresenter;
            this.creditCardTokenDao = creditCardTokenDao;
            this.patientDao = patientDao;
            this.messagePresenter = messagePresenter;
        }

        public void ShowCreditCardManager(IDataId dataId)
        {
            // Both loads must finish before ShowDialog, because the presenter needs the card list
            // and the guarantor name together.
            try
            {
                var tokenizedCards = creditCardTokenDao.LoadSavedCards(dataId);
                PatientData guarantorData = patientDao.GetPatientData(dataId);
                creditCardManagerPresenter.ShowDialog(tokenizedCards, guarantorData, dataId);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged and displayed; the stack trace is not kept.
                log.Error("Unable to show the credit card manager : " + ex.Message);
                messagePresenter.DisplayErrorMessage(new MessageDetails { Message = ex.Message });
            }
        }
    }
}
