/*
 * Declares one void call that starts a reprint from an IDataId.
 */
using Brivino.Core.Entities;

namespace Brivino.Pos.Core.Reprint
{
    public interface IReprintReceiptController
    {
        void Execute(IDataId dataId);
    }
}
