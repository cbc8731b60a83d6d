using System;
using System.Linq;
using System.Windows.Forms;

namespace Rallato.SettingsEngine.Helpers
{
    /// <summary>
    /// The state a user changes on a control, kept under the control's name: a split container's
    /// splitter, list and grid column widths (and the grid's column order), the selected tab, a
    /// check box; any other control its size.
    /// </summary>
    internal static class ControlHelper
    {
        internal static SettingsNode GetControlState(Control con)
        {
            return new SettingsNode(con.Name, GetState(con), true);
        }

        private static string GetState(Control con)
        {
            switch (con)
            {
                case SplitContainer split:
                    return split.SplitterDistance.ToString();
                case ListView list:
                    return string.Join(",", list.Columns.Cast<ColumnHeader>().Select(c => c.Width));
                case DataGridView grid:
                    return string.Join(",", grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Width + ":" + c.DisplayIndex));
                case TabControl tabs:
                    return tabs.SelectedIndex.ToString();
                case CheckBox check:
                    return check.Checked.ToString();
                default:
                    return con.Width + "," + con.Height;
            }
        }

        /// <summary>Values that don't fit the control (another column count, a bad number) are skipped.</summary>
        internal static void ApplyControlState(Control con, object value)
        {
            string state = value as string;
            if (state == null)
                return;
            string[] parts = state.Split(',');
            int number;
            switch (con)
            {
                case SplitContainer split:
                    if (int.TryParse(state, out number))
                        split.SplitterDistance = number;
                    break;
                case ListView list:
                    for (int i = 0; i < parts.Length && i < list.Columns.Count; i++)
                        if (int.TryParse(parts[i], out number))
                            list.Columns[i].Width = number;
                    break;
                case DataGridView grid:
                    for (int i = 0; i < parts.Length && i < grid.Columns.Count; i++)
                    {
                        string[] pair = parts[i].Split(':');
                        if (pair.Length == 2 && int.TryParse(pair[0], out number))
                            grid.Columns[i].Width = number;
                        if (pair.Length == 2 && int.TryParse(pair[1], out number) && number < grid.Columns.Count)
                            grid.Columns[i].DisplayIndex = number;
                    }
                    break;
                case TabControl tabs:
                    if (int.TryParse(state, out number) && number < tabs.TabCount)
                        tabs.SelectedIndex = number;
                    break;
                case CheckBox check:
                    bool isChecked;
                    if (bool.TryParse(state, out isChecked))
                        check.Checked = isChecked;
                    break;
                default:
                    int width, height;
                    if (parts.Length == 2 && int.TryParse(parts[0], out width) && int.TryParse(parts[1], out height))
                        con.Size = new System.Drawing.Size(width, height);
                    break;
            }
        }
    }
}
