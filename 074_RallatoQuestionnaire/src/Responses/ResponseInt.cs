using System;
using System.Runtime.Serialization;
using System.Globalization;

using Rallato.Common.Questionaire;
using Rallato.PORep.Questionaire;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

namespace Rallato.Questionnaire.Responses
{
    /// <summary>
    /// Whole-number answer stored as plain digit text.
    /// </summary>
    [DataContract()]
    public class ResponseInt : Response
    {
        public int? _Value;


        /// <summary>
        /// a ResponseInt with a value. for helper methods in load patient info
        /// </summary>
        /// <param name="value"></param>
        public ResponseInt(int value)
            : base()
        {
            this.Value = value;
        }

        /// <summary>
        /// a ResponseInt with a value and the type this response is
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        public ResponseInt(int value, short type)
            : base(type)
        {
            this.Value = value;
        }

        /// <summary>
        /// Load a response int from its record
        /// </summary>
        /// <param name="record"></param>
        public ResponseInt (QResponseRecord record)
            : base(record)
        {
        }

        public ResponseInt(short type)
            : base(type) { }

        public int Value
        {
            get
            {
                if (!_Value.HasValue) {
                    int respValue;

                    // Currency style allows grouping, so "1,234" parses to 1234; a decimal part
                    // like "12.5" fails and reads as 0.
                    if (Int32.TryParse(
                        this.ResponseInfo,
                        NumberStyles.Currency,
                        CultureInfo.CurrentCulture,
                        out respValue)) {
                        _Value = respValue;
                    }
                    else {
                        // Returns 0 for blank or bad text without caching it, so DefaultValue
                        // still returns "".
                        return 0;
                    }
                }

                return _Value.Value;
            }
            set
            {
                _Value = value;
                this.ResponseInfo = value.ToString();
            }
        }

        [DataMemberAttribute (EmitDefaultValue=false, Name="value")]
        public string DefaultValue
        {
            get
            {
                int respValue;
                // Only fills the cache on a successful parse, so blank text keeps the output
                // empty.
                if (!_Value.HasValue && Int32.TryParse(
                        this.ResponseInfo,
                        NumberStyles.Currency,
                        CultureInfo.CurrentCulture,
                        out respValue))
                {
                    _Value = respValue;
                }


                if (_Value.HasValue) {
                    return _Value.Value.ToString();
                }
                return "";
            }
            set
            {
                int respValue;

                if (Int32.TryParse(
                    value,
                    NumberStyles.Currency,
                    CultureInfo.CurrentCulture,
                    out respValue))
                {
                    this.Value = respValue;
                }
                else
                {
                    // Failed parse leaves the response blank instead of 0.
                    this._Value = null;
                    this.ResponseInfo = string.Empty;
                }
            }
        }
        /// <summary>
        /// Implicit conversion to underlying int value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator ResponseInt(int value)
        {
            return new ResponseInt(value);
        }
        public static implicit operator int(ResponseInt value)
        {
            return value.Value;
        }

#region "Overridables"

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // A boxed int compares with the cached value; if nothing is cached it never equals.
            if(!(obj is int))
                return base.Equals(obj);
            
            // If this and obj do not refer to the same value, then they are not equal.
            return (obj.Equals(this._Value));
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
#endregion

#region "Markers"
        public static bool MarkChanges(ref ResponseInt obj1, ResponseInt obj2)
        {
            if (obj1 != null)
            {
                return obj1.MarkChanges(obj2);
            }
            if (obj1 == null && obj2 != null)
            {
                obj1 = new ResponseInt(obj2.ResponseType);
                obj1.hasChanged = true;
                return true;
            }
            return false;
        }
#endregion
    }
}
