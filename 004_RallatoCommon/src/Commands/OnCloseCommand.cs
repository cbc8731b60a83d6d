/*
 * Closes the parameter when it is an ICloseableView and ignores any other parameter, null
 * included.
 */
using System.Windows.Input;
using Rallato.Common.Forms;

namespace Rallato.Common.Commands
{
    public class OnCloseCommand : CommandBase, ICommand
    {
        public override void Execute(object parameter)
        {
            (parameter as ICloseableView)?.Close();
        }
    }
}
