namespace Rallato.Common.Helpers
{
    /// <summary>
    /// A grid that CSVExportHelper copies out: with or without its header line, all rows or the selected one.
    /// </summary>
    public interface IDataGridCSVSource : ICSVSource
    {
        bool ExportHeaders { get; set; }

        bool ExportSelectedItemOnly { get; set; }
    }
}
