using System;
using System.Windows.Forms;
using System.Windows.Input;
using Rallato.Common.Helpers;

namespace Rallato.Shared.Forms.Commands
{
    /// <summary>
    /// The Help menu's command: opens the online help page of a topic in the browser.
    /// </summary>
    public class OnlineHelpCommand : ICommand
    {
        private readonly IWin32Window _owner;
        private readonly HelpTopic _topic;

        public OnlineHelpCommand(IWin32Window owner, HelpTopic topic)
        {
            _owner = owner;
            _topic = topic;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter)
        {
            ContextSensitiveHelpController.OpenHelp(_topic);
        }
    }
}
