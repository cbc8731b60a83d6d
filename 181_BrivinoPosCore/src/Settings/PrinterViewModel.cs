/*
 * Printer entry for display: the stored name and the text the user sees.
 */
namespace Brivino.Pos.Core.Settings
{
    public class PrinterViewModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
