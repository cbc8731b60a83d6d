/*
 * Holds one mutable eraser size value with no range checks applied.
 */
namespace Rallato.Controls.Notation
{
    public class EraserAttributes
    {
        public int Size { get; set; }
    }
}
