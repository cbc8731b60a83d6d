/*
 * StringBuilder extensions for conditional appends, separator-joined lists and quoted CSV cells.
 */
using System.Linq;
using System.Text;

namespace Rallato.Common.Helpers
{
	public static class StringBuilderHelpers
	{
		public static void AppendNext(this StringBuilder builder, string value, string separator)
		{
			// The separator is added only when the builder has text and value is not blank; a
			// blank value is still appended bare.
			if (builder.Length > 0 && string.IsNullOrWhiteSpace(value) == false)
			{
				builder.Append(separator + value);
			}
			else
			{
				builder.Append(value);
			}
		}

		public static void AppendIf(this StringBuilder builder, bool ifStatement, string value)
		{
			if (ifStatement)
			{
				builder.Append(value);
			}
		}

		public static void AppendFormatIf(this StringBuilder builder, bool ifStatement, string value, params object[] args)
		{
			if (ifStatement)
			{
				builder.AppendFormat(value, args);
			}
		}

		public static void AppendCSV(this StringBuilder builder, string value, string separator, bool isLastInRow)
		{
			// The cell is quoted with inner quotes doubled, so a"b becomes "a""b", and null gives
			// an empty quoted cell.
			builder.Append("\"" + value?.Replace("\"", "\"\"") + "\"");

			if (isLastInRow)
			{
				builder.AppendLine();
			}
			else
			{
				builder.Append(separator);
			}
		}
	}
}
