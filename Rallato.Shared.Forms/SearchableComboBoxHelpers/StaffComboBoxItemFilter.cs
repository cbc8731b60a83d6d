using System;
using System.Windows.Forms;

namespace Rallato.Shared.Forms.SearchableComboBoxHelpers
{
    /// <summary>
    /// Finds a staff combo box's item as the user types: the first item whose display text holds the typed
    /// text (case ignored) is selected, and the typed text stays in the box.
    /// </summary>
    public static class StaffComboBoxItemFilter
    {
        public static void Attach(ComboBox comboBox)
        {
            comboBox.TextUpdate += OnTextUpdate;
        }

        private static void OnTextUpdate(object sender, EventArgs e)
        {
            var comboBox = (ComboBox)sender;
            string typed = comboBox.Text;
            if (string.IsNullOrEmpty(typed))
                return;
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                var info = comboBox.Items[i] as IStaffComboBoxItemInfo;
                string text = info != null ? info.GetProviderDisplayString() : comboBox.GetItemText(comboBox.Items[i]);
                if (text != null && text.IndexOf(typed, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    comboBox.SelectedIndex = i;
                    comboBox.Text = typed;
                    comboBox.SelectionStart = typed.Length;
                    return;
                }
            }
        }
    }
}
