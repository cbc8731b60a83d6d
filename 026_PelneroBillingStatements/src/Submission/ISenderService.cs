/*
 * Resolves the Sender for a provider id.
 */
using Pelnero.BillingStatements.Entities;

namespace Pelnero.BillingStatements.Submission
{
    public interface ISenderService
    {
        Sender Get(string providerId);
    }
}
