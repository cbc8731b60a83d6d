/*
 * Short-integer answer stored as its decimal text in the response. The nullable field caches the
 * number: the setter writes both the cache and the text, and the getter parses the text only when
 * the cache is empty. Implicit conversions let plain shorts be used in place of the response, and
 * the static MarkChanges creates the response on demand.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Rallato.Common.Questionaire;
using Rallato.PORep.Questionaire;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

namespace Rallato.Questionnaire.Responses
{
    [DataContract()]
    public class ResponseShort : Response
    {
        private short? _Value;

        public ResponseShort(short value)
            : this()
        {
            this.Value = value;
        }

        /// <summary>
        /// The parameterless base constructor runs implicitly, so a new record exists before Value
        /// and ResponseType write to it.
        /// </summary>
        public ResponseShort (short value, short type) {
            this.Value = value;
            this.ResponseType = type;
        }

        public ResponseShort (QResponseRecord record)
            : base(record)
        {
        }

        protected ResponseShort()
            : base()
        {

        }

        [DataMemberAttribute(Name="value")]
        public short Value
        {
            get
            {
                if (!_Value.HasValue) {
                    //get the value out of the response info
                    Int16 respValue;

                    if (Int16.TryParse(this.ResponseInfo, out respValue)) {
                        _Value = respValue;
                    }
                    else {
                        // A failed parse is not cached, so blank text reads as 0 on every access
                        // and is parsed again the next time.
                        Console.WriteLine("[W]Unable to parse ResponseInfo into ResponseShort._Value");
                    }
                }

                // Return the databound response info value or default.
                return _Value.GetValueOrDefault();
            }
            set
            {
                _Value = value;
                this.ResponseInfo = value.ToString();
            }
        }
        /// <summary>
        /// Implicit conversion to underlying short value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator ResponseShort(short value)
        {
            return new ResponseShort(value);
        }

        public static implicit operator short(ResponseShort value) {
            return value.Value;
        }

#region "Markers"
        public static bool MarkChanges(ref ResponseShort obj1, ResponseShort obj2)
        {
            if (obj1 != null)
            {
                return obj1.MarkChanges(obj2);
            }
            if (obj1 == null && obj2 != null)
            {
                // Uses the protected constructor and copies only obj2's type, so the new response
                // carries no value yet.
                obj1 = new ResponseShort();
                obj1.ResponseType = obj2.ResponseType;
                obj1.hasChanged = true;
                return true;
            }
            return false;
        }
#endregion
    }
}
