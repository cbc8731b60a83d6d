/*
 * Pairs a log message with a flag requesting extra spacing, both set by the constructor.
 */
using Rallato.Updater;

namespace Rallato.Updater.MiscClasses
{
    internal class LogData
    {
        public string Data;
        public bool AddMoreSpacing;
        public LogData(string data, bool addMoreSpacing)
        {
            Data = data;
            AddMoreSpacing = addMoreSpacing;
        }
    }
}
