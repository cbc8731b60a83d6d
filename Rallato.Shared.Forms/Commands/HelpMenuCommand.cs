using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Input;
using Rallato.Common;

namespace Rallato.Shared.Forms.Commands
{
    /// <summary>
    /// Opens the online help page of this installation's region: the Canadian page in Canada, the US page elsewhere.
    /// </summary>
    public class HelpMenuCommand : ICommand
    {
        private readonly IWin32Window _owner;
        private readonly string _usUrl;
        private readonly string _canadaUrl;

        public HelpMenuCommand(IWin32Window owner, string usUrl, string canadaUrl)
        {
            _owner = owner;
            _usUrl = usUrl;
            _canadaUrl = canadaUrl;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public string Url => BussinessRegionGetter.BusinessRuleRegion == EBusinessRuleRegion.Canada ? _canadaUrl : _usUrl;

        public bool CanExecute(object parameter) => !string.IsNullOrEmpty(Url);

        public void Execute(object parameter)
        {
            Process.Start(new ProcessStartInfo(Url) { UseShellExecute = true });
        }
    }
}
