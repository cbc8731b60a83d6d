// Missing from the tree: the install helper's message boxes, silenced for /quiet and /passive runs.
using System;
using System.Windows.Forms;

namespace Rallato.InstallHelper.Classes
{
    /// <summary>
    /// Shows messages over the installer window; in silent mode they go to the console instead.
    /// </summary>
    public class MessageService
    {
        private readonly bool isSilentMode;

        public MessageService(bool isSilentMode)
        {
            this.isSilentMode = isSilentMode;
        }

        public void ShowInfo(string message, string caption)
        {
            Show(message, caption, MessageBoxIcon.Information);
        }

        public void ShowWarning(string message, string caption)
        {
            Show(message, caption, MessageBoxIcon.Warning);
        }

        public void ShowError(string message, string caption)
        {
            Show(message, caption, MessageBoxIcon.Error);
        }

        private void Show(string message, string caption, MessageBoxIcon icon)
        {
            if (isSilentMode)
            {
                Console.WriteLine(caption + ": " + message);
                return;
            }

            // A zero handle means no installer window: the box then has no owner (Mono's MessageBox takes only a real one).
            IWin32Window owner = StaticFuncs.GetInstallWindowHandle();
            MessageBox.Show(owner.Handle == IntPtr.Zero ? null : owner, message, caption, MessageBoxButtons.OK, icon);
        }
    }
}
