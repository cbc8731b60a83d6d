using System.Linq;
using System.Windows.Forms;
using Rallato.Common.WinInvoke;

namespace Rallato.Shared.StartupInfo
{
    /// <summary>
    /// What the module windows share about the running suite: the registered message by which all modules are
    /// asked to close (before an update or a restore), and whether a window has a modal dialog up.
    /// </summary>
    public static partial class StartupInfo
    {
        public const string CLOSE_MODULES = "RALLATO_CLOSEMODULES";

        private static uint _closeModulesMsgId;

        /// <summary>The close-modules message's number (registered once); 0 when it can't be registered.</summary>
        public static int RallatoCloseModulesRegisteredMsgId
        {
            get
            {
                if (_closeModulesMsgId == 0)
                {
                    try
                    {
                        _closeModulesMsgId = Win32.RegisterWindowMessage(CLOSE_MODULES);
                    }
                    catch (System.Exception)
                    {
                        return 0;
                    }
                }
                return (int)_closeModulesMsgId;
            }
        }

        /// <summary>True when another open window of the program is shown modally (a dialog over the form).</summary>
        public static bool DoesFormHaveModalFormUp(Form form)
        {
            return Application.OpenForms.Cast<Form>().Any(f => f != form && f.Modal);
        }
    }
}
