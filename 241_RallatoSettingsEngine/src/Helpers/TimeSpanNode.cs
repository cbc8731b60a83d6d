using System;
using System.Xml.Serialization;

namespace Rallato.SettingsEngine.Helpers
{
    /// <summary>
    /// A TimeSpan setting. XmlSerializer writes a TimeSpan as an empty element, so the value is
    /// stored as its ticks and read back through TimeValue.
    /// </summary>
    [XmlRoot("TimeSpanNode")]
    public class TimeSpanNode : SettingsNode
    {
        public TimeSpanNode()
        {
        }

        internal TimeSpanNode(string key, TimeSpan value)
            : base(key, value.Ticks, true)
        {
        }

        internal TimeSpan TimeValue
        {
            get { return Value is TimeSpan span ? span : new TimeSpan(Convert.ToInt64(Value)); }
        }
    }
}
