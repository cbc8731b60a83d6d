/*
 * The view model side of a status update, keyed by an integer.
 */
using Pelnero.Common.Entities;

namespace Pelnero.DorroRix.Core.PaymentAgreements
{
    public interface IUpdateStatusViewModel
    {
        void Update(int key, ProcessStatus status, string message);
    }
}
