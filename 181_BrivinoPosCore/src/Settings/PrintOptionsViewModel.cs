/*
 * Pairs a receipt print option with the text shown for it.
 */
using Brivino.Pos.Entities;

namespace Brivino.Pos.Core.Settings
{
    public class PrintOptionsViewModel
    {
        public PrintReceiptOption PrintOption { get; set; }
        public string Description { get; set; }
    }
}
