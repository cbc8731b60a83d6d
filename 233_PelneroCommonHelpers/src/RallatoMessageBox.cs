using System.Windows.Forms;

namespace Pelnero.Common.Helpers
{
    /// <summary>
    /// The suite's message box, which the modules show their messages through.
    /// </summary>
    public static partial class RallatoMessageBox
    {
        public static DialogResult Show(string text, string caption)
        {
            return MessageBox.Show(text, caption);
        }
    }
}
