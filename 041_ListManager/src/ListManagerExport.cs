using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rallato.Controls.Welvavel;

namespace ListManager
{
    /// <summary>
    /// The list's rows as text (clipboard copy, merge data file): a header line of the columns' names,
    /// then one line per shown row with the cells' text as the list shows them, in the columns' order.
    /// With IncludeHiddenColumns the columns of AllColumns that the list does not show follow the shown ones.
    /// </summary>
    public class ListManagerExport
    {
        public enum ExportFormat
        {
            TabSeparated
        }

        private readonly ObjectListView _listView;

        public ListManagerExport(ObjectListView listView)
        {
            _listView = listView;
        }

        public bool IncludeHiddenColumns { get; set; }

        public string ExportTo(ExportFormat format)
        {
            List<OLVColumn> columns = _listView.Columns.OfType<OLVColumn>().OrderBy(c => c.DisplayIndex).ToList();
            if (IncludeHiddenColumns)
            {
                columns.AddRange(_listView.AllColumns.Where(c => !columns.Contains(c)));
            }
            var text = new StringBuilder();
            text.AppendLine(string.Join("\t", columns.Select(c => Clean(c.Text))));
            foreach (OLVListItem item in _listView.Items.OfType<OLVListItem>())
            {
                text.AppendLine(string.Join("\t", columns.Select(c => Clean(c.GetStringValue(item.RowObject)))));
            }
            return text.ToString();
        }

        // A tab or line break inside a cell would split it; they become spaces.
        private static string Clean(string cell)
        {
            return (cell ?? string.Empty).Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }
    }
}
