/*
 * Legend entry with label, value and colour; every constructor except the parameterless one ends
 * in the three-string one, and the colour-index forms look the colour up in the default palette.
 */
namespace Report.Common.Models.Charts
{
    public class ChartLegendData
    {
        /// <summary>
        /// The palette is read once, when the type is first used.
        /// </summary>
        private static readonly string[] DefaultColors = ChartColors.DefaultColors;

        public ChartLegendData()
        {
        }

        public ChartLegendData(string label)
            : this(label, null, null)
        {
        }

        public ChartLegendData(string label, uint colorIdx)
            : this(label, null, colorIdx)
        {
        }

        /// <summary>
        /// An index past the palette gives a null colour, e.g. index 5 with five colours.
        /// </summary>
        public ChartLegendData(string label, string value, uint colorIdx)
            : this(label, value, DefaultColors.Length > colorIdx ? DefaultColors[colorIdx] : null)
        {
        }

        public ChartLegendData(string label, string color)
            : this(label, null, color)
        {
        }

        public ChartLegendData(string label, string value, string color)
        {
            Label = label;
            Value = value;
            Color = color;
        }

        public string Label { get; set; }

        public string SubLabel { get; set; }

        public string MiddleValue { get; set; }

        public string Value { get; set; }

        public string Color { get; set; }

        public bool IsTotal { get; set; }
    }
}
