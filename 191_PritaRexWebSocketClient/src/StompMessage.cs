/*
 * Holds one STOMP frame: a command, a body, a header dictionary and an optional exception for
 * error events.
 */
using System;
using System.Collections.Generic;

namespace PritaRex.WebSocketClient
{
    public class StompMessage
    {
        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

        public StompMessage(string command)
            : this(command, string.Empty)
        {

        }

        public StompMessage(string command, string body)
            : this(command, body, new Dictionary<string, string>())
        {

        }

        /// <summary>
        /// Stores the given dictionary itself as the header store, so headers parsed by the
        /// serializer become this message's headers.
        /// </summary>
        internal StompMessage(string command, string body, Dictionary<string, string> headers)
        {
            Command = command;
            Body = body;
            _headers = headers;
        }

        public Dictionary<string, string> Headers => _headers;

        public string Body { get; set; }

        public Exception Exception { get; set; }

        public string Command { get; set; }

        /// <summary>
        /// Reading a missing header returns an empty string instead of throwing. Setting a header
        /// adds it or overwrites it.
        /// </summary>
        public string this[string header]
        {
            get
            {
                if (!_headers.ContainsKey(header))
                {
                    return string.Empty;
                }

                return _headers[header];
            }

            set => _headers[header] = value;
        }
    }
}
