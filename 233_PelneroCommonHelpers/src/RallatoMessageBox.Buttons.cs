using System.Windows.Forms;

namespace Pelnero.Common.Helpers
{
    public static partial class RallatoMessageBox
    {
        /// <summary>An OK box with the suite's caption.</summary>
        public static DialogResult Show(string text)
        {
            return Show(text, "Pelnero Dental Systems");
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(text, caption, buttons, MessageBoxIcon.None);
        }
    }
}
