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
    /// Money or decimal answer stored as text with two decimals, e.g. 1234.5 becomes "1,234.50" in
    /// a comma-grouping culture.
    /// </summary>
    [DataContract()]
    public class ResponseDecimal : Response
    {
        public decimal? _Value;

        /// <summary>
        /// refer to <see cref="ResponseInt"/> _Value
        /// </summary>
        /// <param name="value"></param>
        public ResponseDecimal(decimal value)
            : base()
        {
            this.Value = value;
        }

        /// <summary>
        /// refer to <see cref="ResponseInt"/> _Value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="type"></param>
        public ResponseDecimal(decimal value, short type)
            : base(type)
        {
            this.Value = value;
        }

        /// <summary>
        /// load a decimal response by it's record
        /// </summary>
        /// <param name="record"></param>
        public ResponseDecimal(QResponseRecord record)
            : base(record)
        {
        }

        public ResponseDecimal(short type)
            : base(type) { }

        public decimal Value
        {
            get
            {
                if (!_Value.HasValue) {
                    decimal respValue;

                    // NumberStyles.Currency accepts symbols and group separators, so "$1,234.50"
                    // parses to 1234.50.
                    if (Decimal.TryParse(
                        this.ResponseInfo, 
                        NumberStyles.Currency, 
                        CultureInfo.CurrentCulture, 
                        out respValue)) {
                        _Value = respValue;
                    }
                    else {
                        // Unparsable text reads as 0 but is not cached, so blank stays distinct from zero.
                        return default (decimal);
                    }
                }

                return _Value.Value;
            }
            set
            {
                _Value = value;
                this.ResponseInfo = value.ToString("N2");
            }
        }

        /// <summary>
        /// returns the value formatted with two decimals, or blank if the response info holds no number
        /// </summary>
        [DataMemberAttribute (EmitDefaultValue=false, Name="value")]
        public string DefaultValue
        {
            get
            {
                decimal respValue;
                // Value never caches 0 for blank text, so blank text still returns "".
                if(!_Value.HasValue && Decimal.TryParse(
                        this.ResponseInfo,
                        NumberStyles.Currency,
                        CultureInfo.CurrentCulture,
                        out respValue))
                {
                    _Value = respValue;
                }
                
                if (_Value.HasValue) {
                    return _Value.Value.ToString("N2");
                }
                return "";
            }
            set
            {
                decimal respValue;

                if (Decimal.TryParse(
                    value,
                    NumberStyles.Currency,
                    CultureInfo.CurrentCulture,
                    out respValue))
                {
                    this.Value = respValue;
                }
                else
                {
                    // Unparsable or blank input clears both the cache and the stored text.
                    this._Value = null;
                    this.ResponseInfo = string.Empty;
                }
            }
        }
        /// <summary>
        /// Implicit conversion to underlying decimal value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator ResponseDecimal(decimal value)
        {
            return new ResponseDecimal(value);
        }
        public static implicit operator decimal(ResponseDecimal value)
        {
            return value.Value;
        }

#region "Overridables"

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // A raw decimal compares with the cached value only; if nothing is cached it never
            // equals.
            if (!(obj is decimal))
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
        public static bool MarkChanges(ref ResponseDecimal obj1, ResponseDecimal obj2)
        {
            if(obj1 != null)
            {
                return obj1.MarkChanges(obj2);
            }

            if (obj1 == null && obj2 != null)
            {
                obj1 = new ResponseDecimal(obj2.ResponseType);
                obj1.hasChanged = true;
                return true;
            }

            return false;
        }
#endregion
    }
}
