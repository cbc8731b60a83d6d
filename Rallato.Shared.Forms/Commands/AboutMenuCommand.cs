using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Input;

namespace Rallato.Shared.Forms.Commands
{
    /// <summary>
    /// The Help menu's About command: the running program's name and version.
    /// </summary>
    public class AboutMenuCommand : ICommand
    {
        private readonly IWin32Window _owner;

        public AboutMenuCommand(IWin32Window owner)
        {
            _owner = owner;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter)
        {
            var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            var name = assembly.GetName();
            var info = FileVersionInfo.GetVersionInfo(assembly.Location);
            var text = name.Name + Environment.NewLine + "Version " + (info.FileVersion ?? name.Version.ToString())
                       + (string.IsNullOrEmpty(info.LegalCopyright) ? string.Empty : Environment.NewLine + info.LegalCopyright);
            MessageBox.Show(_owner, text, "About " + name.Name, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
