// Stand-in for CommandLineParser 1.9's OptionAttribute: a short and a long name on a property of the options class.
using System;

namespace CommandLine
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class OptionAttribute : Attribute
    {
        public OptionAttribute(char shortName, string longName)
        {
            ShortName = shortName;
            LongName = longName;
        }

        public char ShortName { get; }
        public string LongName { get; }
        public bool Required { get; set; }
        public string HelpText { get; set; }
        public object DefaultValue { get; set; }
    }
}
