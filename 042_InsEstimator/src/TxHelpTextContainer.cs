/*
 * Holds help text lines per insurance position, plus patient lines. The first list stored for a
 * position is kept, and later lists for that position are ignored.
 */
using System.Collections.Generic;
using Rallato.Common.Insurance;

namespace InsEstimator
{
    public class TxHelpTextContainer
    {
        private readonly Dictionary<EInsurancePosition, List<string>> position = new Dictionary<EInsurancePosition, List<string>>();
        public List<string> Patient { get; set; } = new List<string>();

        public void SetHelpTexts(EInsurancePosition pos, List<string> texts)
        {
            if (!position.ContainsKey(pos))
            {
                position.Add(pos, texts);
            }
        }

        public List<string> GetHelpTexts(EInsurancePosition pos)
        {
            if (position.ContainsKey(pos))
            {
                return position[pos];
            }

            // A position with no stored texts gets a new empty list on every call.
            return new List<string>();
        }
    }
}
