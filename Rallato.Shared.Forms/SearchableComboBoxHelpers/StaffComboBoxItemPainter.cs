using System.Drawing;
using System.Windows.Forms;

namespace Rallato.Shared.Forms.SearchableComboBoxHelpers
{
    /// <summary>
    /// Draws a staff combo box's items: the display text on the left and the status text on the right.
    /// </summary>
    public static class StaffComboBoxItemPainter
    {
        public static void Attach(ComboBox comboBox)
        {
            comboBox.DrawMode = DrawMode.OwnerDrawFixed;
            comboBox.DrawItem += OnDrawItem;
        }

        private static void OnDrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            var comboBox = (ComboBox)sender;
            if (e.Index >= 0 && e.Index < comboBox.Items.Count)
            {
                var item = comboBox.Items[e.Index];
                var info = item as IStaffComboBoxItemInfo;
                string text = info != null ? info.GetProviderDisplayString() : comboBox.GetItemText(item);
                string status = info?.GetProviderStatusString();
                TextRenderer.DrawText(e.Graphics, text, e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                if (!string.IsNullOrEmpty(status))
                    TextRenderer.DrawText(e.Graphics, status, e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
            }
            e.DrawFocusRectangle();
        }
    }
}
