namespace Rallato.POAssist
{
    public partial class Provider
    {
        /// <summary>"Id - Last, First M, Suffix" (no comma part without a suffix), as the text blast (265) names its sender.</summary>
        public string Name_IdLFMT
        {
            get { LoadAddress(); return ProviderId + " - " + (string.IsNullOrEmpty(_suffix) ? Name_LFM : Name_LFM + ", " + _suffix); }
        }
    }
}
