/*
 * Maps a pair of response code and ISO code to its message text, using a dictionary keyed by
 * ResponseMessageKey that is built once from ResponseMessage entries. When a pair is missing, it
 * logs a warning and falls back to judging the response code alone as approved, declined or
 * unknown.
 */
using System;
using System.Collections.Generic;
using Brivino.Logging;

namespace Brivino.Pos.Moneris.Core.ResponseMessages
{
    public class ResponseMessages
    {
        private readonly Dictionary<ResponseMessageKey, string> _lookupTable;

        private readonly ILog log = Logging.Logging.MakeLogger(typeof(ResponseMessages));
        public ResponseMessages(IEnumerable<ResponseMessage> messages)
        {
            _lookupTable = new Dictionary<ResponseMessageKey, string>();
            foreach (var message in messages)
            {
                // Dictionary.Add throws on a repeated response code and ISO code pair, so the
                // input has to hold each pair only once.
                _lookupTable.Add(new ResponseMessageKey(message.ResponseCode, message.IsoCode), message.Message);
            }
        }

        public virtual string GetMessage(string responseCode, string isoCode)
        {
            var key = new ResponseMessageKey(responseCode, isoCode);
            if (_lookupTable.ContainsKey(key))
            {
                return _lookupTable[key];
            }
            log.Warn($"Failed to retrieve response message for response code [{responseCode}] and [{isoCode}]. Falling back on default response messages.");
            return GetMessageFromResponseCodeOnly(responseCode);
        }

        private static string GetMessageFromResponseCodeOnly(string responseCode)
        {
            // For example, "05" parses to 5 and gives Approved, and "51" gives Declined. Null or
            // non-numeric text makes int.Parse throw, and the catch turns that into Unknown.
            try
            {
                // Responsecodes 00-49 are approved
                return int.Parse(responseCode) < 50 ? "Approved" : "Declined";
            }
            catch
            {
                return "Unknown";
            }
        }

        public class ResponseMessageKey
        {
            public ResponseMessageKey(string responseCode, string isoCode)
            {
                ResponseCode = responseCode;
                IsoCode = isoCode;
            }
            public override bool Equals(object obj)
            {
                var other = obj as ResponseMessageKey;
                if (other == null) return false;
                return string.Equals(ResponseCode, other.ResponseCode) && string.Equals(IsoCode, other.IsoCode);
            }

            /// <summary>
            /// Combines both hashes so that keys which are equal under Equals hash alike; a null
            /// part contributes 0, matching Equals, where two nulls compare equal.
            /// </summary>
            public override int GetHashCode()
            {
                return ((ResponseCode != null ? ResponseCode.GetHashCode() : 0) * 397) ^ (IsoCode != null ? IsoCode.GetHashCode() : 0);
            }

            public string ResponseCode { get; set; }
            public string IsoCode { get; set; }
        }
    }
}
