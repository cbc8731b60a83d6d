/*
 * Turns an ICSVSource into delimited text: a header line from Headers, then one line per entry in
 * Rows. It can also put that text on the Windows Forms clipboard. Both public paths default the
 * separator to a comma, and all building goes through AppendCSVRow, which hands each cell to the
 * AppendCSV extension.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace Rallato.Common.Helpers
{
    public static class CSVExportHelper
    {
        private const string DefaultSeparator = ",";

        public static void ExportToClipboard(ICSVSource source)
        {
            ExportToClipboard(source, DefaultSeparator);
        }

        public static void ExportToClipboard(ICSVSource source, string separator)
        {
            // Clipboard.SetText needs a thread the clipboard accepts, normally the UI thread.
            Clipboard.SetText(ExportToString(source, separator), TextDataFormat.Text);
        }

        public static string ExportToString(ICSVSource source)
        {
            return ExportToString(source, DefaultSeparator);
        }

        public static string ExportToString(ICSVSource source, string separator)
        {
            var csvBuilder = new System.Text.StringBuilder();
            BuildHeader(ref csvBuilder, source, separator);
            BuildRows(ref csvBuilder, source, separator);
            return csvBuilder.ToString();
        }

        private static void BuildRows(ref System.Text.StringBuilder csvBuilder, ICSVSource source, string separator)
        {
            if (source.Rows.Any())
            {
                foreach (IEnumerable<string> csvRow in source.Rows)
                {
                    AppendCSVRow(ref csvBuilder, csvRow, separator);
                }
            }
        }

        private static void BuildHeader(ref System.Text.StringBuilder csvBuilder, ICSVSource source, string separator)
        {
            // An empty Headers sequence writes no header line, so the text starts with the first
            // row.
            if (source.Headers.Any())
            {
                AppendCSVRow(ref csvBuilder, source.Headers, separator);
            }
        }

        private static void AppendCSVRow(ref System.Text.StringBuilder csvBuilder, IEnumerable<string> cells,
            string separator)
        {
            int cellsCount = cells.Count();
            for (int i = 0; i < cellsCount; i++)
            {
                // The last argument is true only for the final cell, at index cellsCount - 1; for
                // a three-cell row that is index 2.
                csvBuilder.AppendCSV(cells.ElementAt(i), separator, i.Equals(cellsCount - 1));
            }
        }
    }
}
