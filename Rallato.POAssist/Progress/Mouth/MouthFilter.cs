using Rallato.Common.Mouth;

namespace Rallato.POAssist.Progress.Mouth
{
    /// <summary>Tooth numbers as the chart writes them.</summary>
    public static class MouthFilter
    {
        /// <summary>The tooth's number in the US system ("1".."32", "A".."T"); empty for no tooth.</summary>
        public static string GetToothString(ERallatoToothNumber tooth)
        {
            return tooth.StringValue(EToothNumberingSystem.US);
        }
    }
}
