/*
 * Fills a name pattern in which the letters F, L, M and T stand for first, last and middle name
 * and title. It first strips the separators, spaces and dots attached to any blank part, then
 * substitutes the trimmed values, and finally trims leftover spaces and commas from both ends.
 */
using System.Text;

namespace Report.Common.ReportBase.Formatters
{
    public class NameStringFormatter
    {
        private readonly string _format;

        /// <summary>
        /// Used only to strip the separator that follows a blank part. It defaults to a comma.
        /// </summary>
        public char Separator { get; set; }

        public NameStringFormatter(string format)
            : this(format, ',')
        {
        }

        public NameStringFormatter(string format, char separator)
        {
            _format = format;
            Separator = separator;
        }

        public string Format(string firstName, string lastName, string middleName, string title)
        {
            var patternBuilder = new StringBuilder(_format);
            CorrectEmptyValues(patternBuilder, firstName, lastName, middleName, title);

            // Each pattern letter is tagged with a newline, so a value already substituted, such
            // as a last name containing "F", is never taken for a pattern letter later.
            var prepareBuilder = patternBuilder.Replace("F", "\nF").Replace("L", "\nL").Replace("M", "\nM").Replace("T", "\nT");

            var normalBuilder = prepareBuilder
                .Replace("\nT", title?.Trim() ?? "")
                .Replace("\nM", middleName?.Trim() ?? "")
                .Replace("\nL", lastName?.Trim() ?? "")
                .Replace("\nF", firstName?.Trim() ?? "");

            // With pattern "L, F M." and middle name "J.", substitution gives "J..", which this
            // step collapses to "J.".
            if (!string.IsNullOrWhiteSpace(middleName) && middleName.EndsWith(".")) normalBuilder = normalBuilder.Replace(middleName + ".", middleName);
            if (!string.IsNullOrWhiteSpace(title) && title.EndsWith(".")) normalBuilder = normalBuilder.Replace(title + ".", title);

            return normalBuilder.ToString().Trim(' ', ',');
        }

        public string Format(string firstName, string lastName, string middleName)
        {
            return Format(firstName, lastName, middleName, string.Empty);
        }

        private void CorrectEmptyValues(StringBuilder patternBuilder, string firstName, string lastName, string middleName, string title)
        {
            var sybmolValuePairs = new System.Collections.Generic.Dictionary<string, string>
            {
                {"F", firstName},
                {"L", lastName},
                {"M", middleName},
                {"T", title}
            };

            foreach (var item in sybmolValuePairs)
            {
                if (string.IsNullOrWhiteSpace(item.Value))
                {
                    // For a blank last name in pattern "L, F", "L," becomes "L", leaving "L F";
                    // this formats to " John" and is trimmed to "John". A blank middle name in "L,
                    // F M." loses its space and its dot, giving "Doe, John".
                    patternBuilder.Replace($"{item.Key}{Separator}", item.Key)
                                  .Replace($" {item.Key}{Separator}", item.Key)

                                  .Replace(" " + item.Key, item.Key)
                                  .Replace(item.Key ?? "", item.Key);

                    if (item.Key == "T" || item.Key == "M")
                    {
                        patternBuilder.Replace(item.Key + ".", item.Key)
                                      .Replace(" " + item.Key + ".", item.Key);
                    }
                }
            }
        }
    }
}
