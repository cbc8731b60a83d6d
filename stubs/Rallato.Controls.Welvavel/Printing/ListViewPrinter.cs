// Stand-in for Welvavel's list printer: a print document that carries the page layout (header, footer,
// list header, group header, cell formats) that the forms' designers set. Only the members they set.
using System.Drawing;
using System.Drawing.Printing;

namespace Rallato.Controls.Welvavel.Printing
{
    /// <summary>How one block of the printed page (header, footer, cell, ...) is drawn.</summary>
    public partial class BlockFormat
    {
        public Color BackgroundColor { get; set; }
        public Color TextColor { get; set; }
        public Font Font { get; set; }
        public bool CanWrap { get; set; }
        public float MinimumTextHeight { get; set; }
        public Color TopBorderColor { get; set; }
        public Color BottomBorderColor { get; set; }
        public Color LeftBorderColor { get; set; }
        public Color RightBorderColor { get; set; }
        public float TopBorderWidth { get; set; }
        public float BottomBorderWidth { get; set; }
        public float LeftBorderWidth { get; set; }
        public float RightBorderWidth { get; set; }
    }

    public partial class ListViewPrinter : PrintDocument
    {
        public BlockFormat HeaderFormat { get; } = new BlockFormat();
        public BlockFormat FooterFormat { get; set; } = new BlockFormat();
        public BlockFormat ListHeaderFormat { get; } = new BlockFormat();
        public BlockFormat GroupHeaderFormat { get; set; } = new BlockFormat();
        public BlockFormat CellFormat { get; } = new BlockFormat();
        public bool IsListHeaderOnEachPage { get; set; } = true;
        public bool IsShrinkToFit { get; set; }
        public Font ListFont { get; set; }
        public Color ListGridColor { get; set; }
        public Color WatermarkColor { get; set; }
    }
}
