/*
 * Checks the configured Active Directory domain and, when the domain controller can't be reached,
 * offers to turn Active Directory off. Execute stops with a warning if the domain is blank, and
 * with an information message if ValidateDomain accepts it. Only after both checks fail does it
 * ask Yes/No. A Yes leads to a controller Disable call, and only a successful Disable shows the
 * final message. Any exception goes to the console, not to a dialog.
 */
using System;
using System.Windows.Forms;
using Pelnero.Common.DataAccess;
using Rallato.Common.Forms;

namespace Rallato.Security.ActiveDirectory
{
	public class ActiveDirectoryUtilityUseCase
	{
		private readonly IMessageProvider _messageProvider;

		private readonly IPassPhrasePresenter _phrasePresenter;

		private readonly IActiveDirectoryDao _dao;

		public ActiveDirectoryUtilityUseCase(IMessageProvider messageProvider, IPassPhrasePresenter phrasePresenter, IActiveDirectoryDao dao)
		{
			_messageProvider = messageProvider;
			_phrasePresenter = phrasePresenter;
			_dao = dao;
		}

		/// <summary>
		/// Gets a controller through the static Make and passes false as the clear flag. The
		/// returned bool decides whether the result message appears.
		/// </summary>
		private bool DisableActiveDirectory()
		{
            var controller = ActiveDirectoryController.Make();

            return controller.Disable(false);
		}

		public void Execute()
		{
			try
			{
				if (IsCurrentDomainBlank())
				{
					ShowActiveDirectoryDisabledMessage();
					return;
				}

				if (IsCurrentDomainAccessible())
				{
					ShowEnabledAndAccessibleMessage();
					return;
				}
					
				// The && short-circuits, so Disable runs only after the user picks Yes. A false
				// return from Disable leaves the user with no closing message.
				if (ShowConfirmationPrompt() == DialogResult.Yes && DisableActiveDirectory())
				{
					ShowResultMessage();
				}
			}
			catch (Exception e)
			{
				// Failures from the data access object, the message provider or the controller are
				// only written here, so the user sees nothing.
				Console.WriteLine($@"An error occurred Disabling Pelnero Active Directory Security: {e.Message}");
			}
		}

		private bool IsCurrentDomainBlank()
		{
			return string.IsNullOrWhiteSpace(_dao.GetCurrentDomain());
		}

		private bool IsCurrentDomainAccessible()
		{
			// Reads the domain again instead of reusing the value from the blank check, and
			// discards the out value from ValidateDomain.
			return _dao.ValidateDomain(_dao.GetCurrentDomain(), out _);
		}

		private void ShowActiveDirectoryDisabledMessage()
		{
			_messageProvider.Show(new MessageDetails
			{
				Text = @"Active Directory Integration for Pelnero must be enabled before using this utility.",
				Title = @"Pelnero Active Directory Utility",
				Buttons = MessageBoxButtons.OK,
				Icon = MessageBoxIcon.Warning
			});
		}

		private void ShowEnabledAndAccessibleMessage()
		{
			_messageProvider.Show(new MessageDetails
			{
				Text = @"Pelnero was able to connect to the Domain Controller.",
				Title = @"Pelnero Active Directory Utility",
				Buttons = MessageBoxButtons.OK,
				Icon = MessageBoxIcon.Information
			});
		}

		private DialogResult ShowConfirmationPrompt()
		{
			return _messageProvider.Show(new MessageDetails
			{
				Text = @"Pelnero was NOT able to connect to the Domain Controller." + Environment.NewLine + Environment.NewLine + @"Do you want to disable Active Directory?",
				Title = @"Pelnero Active Directory Utility",
				Buttons = MessageBoxButtons.YesNo,
				Icon = MessageBoxIcon.Error
			});
		}

		private void ShowResultMessage()
		{
			_messageProvider.Show(new MessageDetails
			{
				Text = @"Pelnero Active Directory Security has been disabled.",
				Title = @"Pelnero Active Directory Utility",
				Buttons = MessageBoxButtons.OK,
				Icon = MessageBoxIcon.Information
			});
		}
	}
}
