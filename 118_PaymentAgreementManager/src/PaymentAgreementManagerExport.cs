using System.Collections;
using System.Linq;
using System.Text;
using Rallato.Controls.Welvavel;

namespace PaymentAgreementManager
{
    /// <summary>
    /// The list's rows as text for the clipboard: a header line of the shown columns' titles, then
    /// one line per row with the cells' text as the list shows them, in the columns' order.
    /// </summary>
    public class PaymentAgreementManagerExport
    {
        public enum ExportFormat
        {
            TabSeparated
        }

        private readonly ObjectListView _listView;
        private readonly IList _modelObjects;

        public PaymentAgreementManagerExport(ObjectListView listView, IList modelObjects)
        {
            _listView = listView;
            _modelObjects = modelObjects;
        }

        public string ExportTo(ExportFormat format)
        {
            var columns = _listView.Columns.OfType<OLVColumn>().OrderBy(c => c.DisplayIndex).ToList();
            var text = new StringBuilder();
            text.AppendLine(string.Join("\t", columns.Select(c => Clean(c.Text))));
            foreach (object row in _modelObjects)
            {
                text.AppendLine(string.Join("\t", columns.Select(c => Clean(c.GetStringValue(row)))));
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
