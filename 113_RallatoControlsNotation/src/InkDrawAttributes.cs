/*
 * A plain mutable set of ink drawing values: size, tip code, color, transparency, anti-aliasing
 * and curve fitting, with no checks between them.
 */
namespace Rallato.Controls.Notation
{
    public class InkDrawAttributes
    {
        public float Width { get; set; }

        public float Height { get; set; }

        public int Pentip { get; set; }

        public float Color { get; set; }

        public long Transparency { get; set; }

        public bool AntiAliased { get; set; }

        public bool FitToCurve { get; set; }
    }
}
