/*
 * Converts STOMP frames to and from text. The layout is the command line, one name:value line per
 * header, a blank line, then the body. Serializing ends the text with a NUL terminator.
 * Deserializing strips trailing line breaks and NULs from the body.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace PritaRex.WebSocketClient
{
    [SuppressMessage("ReSharper", "ClassCanBeSealed.Global", Justification = "This can be derived from easier this way.")]
    public class StompMessageSerializer : IStompMessageSerializer
    {
        public string Serialize(StompMessage message)
        {
            var sb = new StringBuilder();
            sb.Append(message.Command + "\n");
            // Header names and values are written exactly as stored, with no escaping.
            if (message.Headers != null)
            {
                foreach (var header in message.Headers)
                {
                    sb.Append(header.Key + ":" + header.Value + "\n");
                }
            }
            sb.Append("\n");
            sb.Append(message.Body);
            sb.Append('\u0000');

            return sb.ToString();
        }

        public StompMessage Deserialize(string message)
        {
            using (var reader = new StringReader(message))
            {
                var command = reader.ReadLine();
                var headers = new Dictionary<string, string>();

                // Header lines are read until the first empty line or the end of input. Lines
                // without a colon are dropped, and a repeated name keeps the last value. For
                // example, "a:1" then "a:2" leaves a=2. Everything after the blank line is the
                // body.
                for (var h = reader.ReadLine(); !string.IsNullOrEmpty(h); h = reader.ReadLine())
                {
                    // Only the first colon separates the name from the value, so a value may itself
                    // contain colons.
                    var splitHeader = h.Split(new[] { ':' }, 2);
                    if (splitHeader.Length == 2)
                    {
                        headers[splitHeader[0].Trim()] = splitHeader[1].Trim();
                    }
                }
                var body = reader.ReadToEnd() ?? string.Empty;
                body = body.TrimEnd('\r', '\n', '\0');

                return new StompMessage(command, body, headers);
            }
        }
    }
}
