/*
 * Result of an eTrans registration, with credentials left null until assigned.
 */
using Rallato.PORep.Misc;

namespace Pelnero.BillingStatements.Entities.Responses
{
    public class RegisterETransResponse
    {
        public esUserInfoRecord Credentials { get; set; } = null;

        public RegisterETransResult Result { get; set; }
    }
}
