/*
 * Declares a view contract whose only member closes it with a BrivinoDialogResult.
 */
using Brivino.Core.UI;

namespace Brivino.Pos.Core.Main
{
    public interface IPaymentView
    {
        void Close(BrivinoDialogResult result);
    }
}
