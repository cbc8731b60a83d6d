namespace QuickLabelsDll
{
    /// <summary>
    /// A label font as the Office settings store it ("Report" section, Font8/Font10/Font12): seven
    /// comma-separated text fields, name, point size, weight, width, height, bold and italic
    /// ("TRUE"/"FALSE").
    /// </summary>
    public class DentFont
    {
        public string Name { get; set; }
        public string PointSize { get; set; }
        public string Weight { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }
        public string Bold { get; set; }
        public string Italic { get; set; }
    }
}
