/*
 * Shows a MessageViewModel modally through BrivinoMessageBox and stores the chosen button in its
 * Result.
 */
using System;
using System.Windows.Forms;
using Brivino.Core.Ui.WinForms;
using Brivino.Logging;
using Brivino.Pos.Core.Message;

namespace Brivino.Pos.Gui.WinForms
{
    public class MessageView : IMessageView
    {
        public void View(MessageViewModel vm)
        {
            vm.Result = BrivinoMessageBox.Show(vm.DisplayMessage, vm.Title, vm.MessageBoxButtons, vm.MessageBoxIcon);
        }

        public void ViewModeless(MessageViewModel vm)
        {
            // Modeless display throws, CloseView does nothing, and ExecuteOrInvoke never runs its
            // action.
            throw new NotSupportedException();
        }

        public void CloseView()
        {
            // nothing to close
        }

        public void ExecuteOrInvoke(Action method)
        {
            // do nothing
        }
    }
}
