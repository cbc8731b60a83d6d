using System;

namespace Pelnero.BillingStatements.Submission
{
    /// <summary>
    /// Breaks free text into a fixed number of lines of bounded width for the statement layout.
    /// </summary>
    public static class SplitMessage
    {
        /// <summary>
        /// The array always has numberOfLines slots; unused slots stay null, and empty or blank
        /// input returns all nulls.
        /// </summary>
        public static string[] SplitMessageIntoLines(string message, int numberOfLines, int formattedLineLength)
        {
            string[] response = new string[numberOfLines];

            if (string.IsNullOrWhiteSpace(message))
            {
                return response;
            }

            var messageLines = message.Split('\r'); // Note the \r in most files are actually followed by \n
            int responseIndex = 0;

            // Each source line starts a new output line; text past numberOfLines source lines is
            // dropped.
            for (int i = 0; i < messageLines.Length && i < numberOfLines; i++) // Go through text entered by user. Each line takes no more than one line for the gateway
            {
                var line = messageLines[i];
                // Strips the \n left over from a \r\n pair after splitting on \r.
                if (line.Length > 0 && line[0] == '\n')
                {
                    line = line.Substring(1);
                }
                while (line.Length > formattedLineLength && responseIndex < numberOfLines) // Since the line is too long, we will need to wrap it.
                {
                    try
                    {
                        // Searches backwards from index formattedLineLength, so a space right at
                        // the limit is allowed. With width 90, a space at 85 gives a first line of
                        // 85 characters.
                        int lastSpaceInTextIndex = line.LastIndexOf(' ', formattedLineLength, formattedLineLength);
                        response[responseIndex] = line.Substring(0, lastSpaceInTextIndex); 
                        line = ShortenInputLine(line, lastSpaceInTextIndex + 1);
                        responseIndex++;
                    }
                    catch // catch failure if no space found within the line length.
                    {
                        int charToTake = Math.Min(formattedLineLength, line.Length);
                        response[responseIndex++] = line.Substring(0, charToTake);
                        line = ShortenInputLine(line, charToTake);
                    }
                }

                // Output is full; the rest of the current line and any later lines are lost.
                if (responseIndex >= numberOfLines)
                {
                    break;
                }

                response[responseIndex++] = line;
            }

            return response;
        }

        private static string ShortenInputLine(string line, int indexOfLastOfLine)
        {
            line = line.Substring(indexOfLastOfLine, line.Length - indexOfLastOfLine);
            return line;
        }
    }
}
