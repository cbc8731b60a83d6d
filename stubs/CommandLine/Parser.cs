// Stand-in for CommandLineParser 1.9's Parser: fills an options object from "-x value" / "--Long value" arguments; bool options are flags.
using System;
using System.Linq;
using System.Reflection;

namespace CommandLine
{
    public class Parser
    {
        public static Parser Default { get; } = new Parser();

        internal static (PropertyInfo Property, OptionAttribute Option)[] Options(object options) =>
            options.GetType().GetProperties()
                .Select(p => (p, p.GetCustomAttribute<OptionAttribute>()))
                .Where(o => o.Item2 != null).ToArray();

        /// <summary>
        /// False for an unknown option, an option without its value or a required option left out.
        /// </summary>
        public bool ParseArguments(string[] args, object options)
        {
            var all = Options(options);
            foreach (var (property, option) in all)
                if (option.DefaultValue != null)
                    property.SetValue(options, option.DefaultValue);

            var seen = new bool[all.Length];
            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i];
                int index = Array.FindIndex(all, o =>
                    arg.StartsWith("--") ? string.Equals(arg.Substring(2), o.Option.LongName, StringComparison.Ordinal)
                    : arg.Length == 2 && arg[0] == '-' && arg[1] == o.Option.ShortName);
                if (index < 0)
                    return false;
                var property = all[index].Property;
                if (property.PropertyType == typeof(bool))
                    property.SetValue(options, true);
                else if (i + 1 < args.Length)
                    property.SetValue(options, Convert.ChangeType(args[++i], property.PropertyType));
                else
                    return false;
                seen[index] = true;
            }
            return !all.Where((o, i) => o.Option.Required && !seen[i]).Any();
        }
    }
}
