/*
 * Forwards an account id to ValidateAccountCredentialsUseCase and returns its
 * AccountCredentialsState unchanged. That result covers no users, payments off, a modified code or
 * valid, not only the registration code.
 */
using Brivino.Core;

namespace Pelnero.BillingStatements.Settings
{
    public class ValidateRegistrationCodeController
    {
        private readonly ValidateAccountCredentialsUseCase validateRegistrationCodeUseCase;

        public static IFactory<ValidateRegistrationCodeController> Factory { get; set; }

        public ValidateRegistrationCodeController(ValidateAccountCredentialsUseCase validateRegistrationCodeUseCase)
        {
            this.validateRegistrationCodeUseCase = validateRegistrationCodeUseCase;
        }

        public AccountCredentialsState Execute(string accountId)
        {
            return validateRegistrationCodeUseCase.Execute(accountId);
        }
    }
}
