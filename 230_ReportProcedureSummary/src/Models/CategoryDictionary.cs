/*
 * Maps a category id to a row that holds the category's summary figures and its per-code
 * dictionary.
 */
using System.Collections.Generic;

namespace Report.ProcedureSummary.Models
{
    public class CategoryDictionary : Dictionary<byte, CategoryDictionaryRow>
    {
    }

    public class CategoryDictionaryRow
    {
        public CategoryDictionaryRow()
        {
            // Every constructor chains here, so Codes always starts empty.
            this.Codes = new CodeDictionary();
        }

        public CategoryDictionaryRow(ReportPartData reportData)
            : this()
        {
            this.CompletedProcedure = reportData;
        }

        public CategoryDictionaryRow(string title)
            : this()
        {
            // Quantity and total are 0 and the divisor is 1, so this summary shows 0 percent.
            this.CompletedProcedure = new ReportPartData { Title = title };
        }

        public ReportPartData CompletedProcedure { get; set; }

        public CodeDictionary Codes { get; set; }
    }
}
