// Stand-in for CommandLineParser 1.9's HelpText: lists the options of an options class with their help.
using System.Text;

namespace CommandLine.Text
{
    public class HelpText
    {
        private readonly string _text;

        private HelpText(string text)
        {
            _text = text;
        }

        public static HelpText AutoBuild(object options)
        {
            var text = new StringBuilder();
            foreach (var (_, option) in Parser.Options(options))
                text.AppendLine($"  -{option.ShortName}, --{option.LongName,-22}{(option.Required ? "Required. " : "")}{option.HelpText}");
            return new HelpText(text.ToString());
        }

        public override string ToString() => _text;
    }
}
