using Rallato.POAssist.Account;

namespace Rallato.POAssist
{
    /// <summary>
    /// The provider as ledger transactions and the provider pick lists see it.
    /// </summary>
    public partial class Provider : ITransactionProvider
    {
        public string FirstName => _firstName;

        public string LastName => _lastName;

        public string Initial => _middleInitial;

        public bool IsInactive => Inactive;
    }
}
