using System;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Globalization;
using Rallato.Common.Questionaire;
using Rallato.PORep.Questionaire;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

namespace Rallato.Questionnaire.Responses
{
    /// <summary>
    /// Date answer stored as short date text; MinValue stands for "no date" and is stored as an
    /// empty string.
    /// </summary>
    [DataContract()]
    public class ResponseDate : Response
    {
        DateTime _value = DateTime.MinValue;

        public ResponseDate(DateTime date)
            : base()
        {
            // Uses the current culture's short date, so the stored text depends on the machine's
            // culture.
            ResponseInfo = date != DateTime.MinValue ? date.ToShortDateString() : "";
        }

        public ResponseDate(DateTime date, short type)
            : base(type)
        {
            ResponseInfo = date != DateTime.MinValue ? date.ToShortDateString() : "";
        }

        /// <param name="datestr">date as a string in a format that DateTime can parse</param>
        public ResponseDate(string datestr, short type)
            : base(type)
        {
            // Stored unvalidated; Value only parses it if it matches the date pattern.
            ResponseInfo = datestr;
        }

        public ResponseDate(QResponseRecord record)
            : base(record)
        {
        }

        public ResponseDate(short type)
            : base(type)
        {
        }

        public DateTime Value
        {
            get
            {
                // only parse the response info if we dont have a value already
                if (_value == DateTime.MinValue)
                {
                    // Regex.IsMatch throws on null ResponseInfo.
                    if (rgx.IsMatch(ResponseInfo))
                    {
                        // Text that matches the pattern but is not a valid date in the current
                        // culture, e.g. "13/45/2020", leaves the value as MinValue.
                        DateTime.TryParse(ResponseInfo,
                                          CultureInfo.CurrentCulture,
                                          DateTimeStyles.RoundtripKind,
                                          out _value);
                    }
                    else
                    {
                        _value = DateTime.MinValue;
                    }
                }
                return _value;
            }
            set
            {
                _value = value;

                if (_value != DateTime.MinValue)
                {
                    ResponseInfo = _value.ToShortDateString();
                }
                else
                {
                    ResponseInfo = string.Empty;
                }
            }
        }

        /// <summary>
        /// the date as a short date string for the front end
        /// </summary>
        [DataMemberAttribute(Name = "value")]
        public string ValueISO
        {
            get
            {
                return ParseDate(ResponseInfo, "d");
            }
            set
            {
                ResponseInfo = value;
                // Setting the text leaves the cached date stale unless it is cleared here.
                _value = DateTime.MinValue; //reset so Value is parsed again from ResponseInfo
            }
        }

        public string ValueStr
        {
            get
            {
                return ParseDate(ResponseInfo, "d");
            }
        }
        /// <summary>
        /// Implicit conversion to underlying DateTime object
        /// </summary>
        public static implicit operator ResponseDate(DateTime value)
        {
            return new ResponseDate(value);
        }
        public static implicit operator DateTime(ResponseDate value)
        {

            return value.Value;
        }

#region "Overridables"

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            ResponseDate objResp = obj as ResponseDate;

            if (objResp == null)
                return false;
            // If this and obj do not refer to the same type, then they are not equal.
            if (this.GetType() != objResp.GetType()) return false;

            // Compares parsed dates, so "1/2/2020" and "01/02/2020" are equal despite different
            // text.
            return (this.Value.Equals(objResp.Value));
        }
#endregion

#region "Markers"
        public static bool MarkChanges(ref ResponseDate obj1, ResponseDate obj2)
        {
            if (obj1 != null)
            {
                return obj1.MarkChanges(obj2);
            }
            // A null or empty-dated obj2 is not treated as a change.
            if (obj1 == null && obj2 != null && obj2.Value != DateTime.MinValue)
            {
                obj1 = new ResponseDate(obj2.ResponseType);
                obj1.hasChanged = true;
                return true;
            }
            return false;
        }
#endregion

#region "Statics" 

        /// <summary>
        /// formats datetimestr string to the given dateformat if it parses as a date, otherwise returns it unchanged
        /// </summary>
        public static string ParseDate(string dateTimeStr, string dateFormat)
        {
            DateTime dt = DateTime.MinValue;
            string formattedDate = null;
            if (dateTimeStr != null)
            {
                // Both regex and TryParse must pass; otherwise the input comes back unchanged.
                // Null input returns null.
                if (rgx.IsMatch(dateTimeStr)
                    && DateTime.TryParse(dateTimeStr,
                        CultureInfo.CurrentCulture,
                        DateTimeStyles.RoundtripKind,
                        out dt))
                {
                    formattedDate = dt.ToString(dateFormat);
                }
                else
                {
                    formattedDate = dateTimeStr;
                }
            }
            return formattedDate;
        }

        // string containing RegEx expression to find date pattern
        static Regex rgx = new Regex(@"(^\d{1,2}[\/-]\d{1,2}[\/-](\d{2}|\d{4})$)|(^\d{4}[\/-]\d{1,2}[\/-]\d{1,2})");
#endregion
    }
}
