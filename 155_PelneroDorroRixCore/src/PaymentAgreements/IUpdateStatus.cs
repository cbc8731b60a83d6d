/*
 * Receives a status change and a message for the item identified by key.
 */
using Pelnero.Common.Entities;

namespace Pelnero.DorroRix.Core.PaymentAgreements
{
    public interface IUpdateStatus
    {
        void Update(int key, ProcessStatus processStatus, string message);
    }
}
