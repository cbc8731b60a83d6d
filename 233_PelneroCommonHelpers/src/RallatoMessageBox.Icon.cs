using System.Windows.Forms;

namespace Pelnero.Common.Helpers
{
    public static partial class RallatoMessageBox
    {
        /// <summary>The message with the given buttons and icon.</summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
