/*
 * Handles enabling, editing and disabling of Active Directory integration, and each of these is
 * gated by a passphrase prompt showing passPhraseLegalText. Execute opens the setup view only
 * after the passphrase is accepted. It saves the domain, user mappings and auto logon only when
 * the view closes with OK. Disable skips the prompt when no domain is configured and reports
 * failures through the message provider instead of throwing.
 */
using System;
using Pelnero.Common.DataAccess;
using Pelnero.Common.Entities;
using Rallato.Common.Forms;
using Rallato.Common.Security;
using Brivino.Gui.Mvvm;

namespace Rallato.Security
{
    public class ActiveDirectoryManageUseCase
    {
        private readonly IView<IActiveDirectoryManageViewModel> _view;
        private readonly IActiveDirectoryDao _activeDirectoryDao;
        private readonly ICaptchaPresenter _captchaPresenter;
        private readonly IActiveDirectoryParser _activeDirectoryParser;
        private readonly IPassPhrasePresenter _phrasePresenter;
        private readonly IActiveDirectoryFeatureFlipper _featureFlipper;
        private readonly IMessageProvider _messageProvider;

        /// <summary>
        /// Shown by both Execute and Disable, so the wording covers both enabling and disabling.
        /// </summary>
        private readonly string passPhraseLegalText =
            "Using Active Directory Integration allows authentication and authorization of users against a Windows domain network instead of using the User ID and Password setup in Pelnero." +
            "\r\n\r\nDo you authorize the request to enable/disable Active Directory Integration with Pelnero." +
            "\r\n\r\nEnter your Pelnero Passphrase and Click 'Yes' to authorize the request to enable/disable Active Directory." +
            "\r\nClick 'No' to deny this request.";
      
        public ActiveDirectoryManageUseCase(
            IView<IActiveDirectoryManageViewModel> view,
            IActiveDirectoryDao activeDirectoryDao,
            ICaptchaPresenter captchaPresenter,
            IActiveDirectoryParser activeDirectoryParser,
            IPassPhrasePresenter phrasePresenter,
            IActiveDirectoryFeatureFlipper featureFlipper,
            IMessageProvider messageProvider)
        {
            this._view = view;
            this._activeDirectoryDao = activeDirectoryDao;
            this._captchaPresenter = captchaPresenter;
            this._activeDirectoryParser = activeDirectoryParser;
            this._phrasePresenter = phrasePresenter;
            this._featureFlipper = featureFlipper;
            this._messageProvider = messageProvider;
        }

        public void Execute()
        {
            if (this._phrasePresenter.ExecutePrompt(passPhraseLegalText))
            {
                var viewModel = this.CreateViewModel();
                this._view.View(viewModel);

                if (viewModel.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    // Nothing is saved on Cancel or any other result, so changes made in the view
                    // are discarded.
                    this._activeDirectoryDao.Save(viewModel.DomainName, viewModel.UserList, viewModel.AutoLogon);
                }
            }
        }

        public bool Disable(bool clearFlag)
        {
            try
            {
                // A blank current domain means integration is already off, so true is returned
                // without a prompt.
                if (!String.IsNullOrWhiteSpace(this._activeDirectoryDao.GetCurrentDomain()))
                {
                    if (this._phrasePresenter.ExecutePrompt(passPhraseLegalText))
                    {
                        this._activeDirectoryDao.Disable(clearFlag);
                        return true;
                    }
                    else
                    {
                        // A refused passphrase returns false and leaves the configuration as it
                        // was.
                        return false;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                // Any exception from the domain lookup, the prompt or the DAO is logged to the
                // console, shown to the user and turned into false.
                Console.WriteLine("[E]Unhandled exception occured disabling passwords: " + e.Message);
                Console.WriteLine("[D]Call Stack: " + e.StackTrace);

                this._messageProvider.Show(new MessageDetails()
                {
                    Text = "An error occured disabling Active Directory",
                    Title = "Error",
                    Buttons = System.Windows.Forms.MessageBoxButtons.OK,
                });

                return false;
            }
        }

        /// <summary>
        /// Virtual so that a derived class can supply a different view model. The view itself is
        /// passed as the invoker.
        /// </summary>
        protected virtual IActiveDirectoryManageViewModel CreateViewModel()
        {
            return new ActiveDirectoryManageViewModel(this._view, this._activeDirectoryDao, this._captchaPresenter, this._activeDirectoryParser, this._featureFlipper);
        }
    }
}
