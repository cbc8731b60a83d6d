/*
 * Boolean answer stored in the response text as "1" for true and "0" for false. The value is
 * cached in a nullable field: the setter writes both the cache and the text, while the getter
 * fills the cache lazily from text loaded with a record. Constructors accept a bool or a numeric
 * string, and the static MarkChanges covers the case where the current answer does not exist yet.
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
    public class ResponseBool : Response
    {
        private bool? _Value;

        public ResponseBool(bool value)
            : base()
        {
            this.Value = value;
        }

        public ResponseBool(bool value, short type)
            : base(type)
        {
            this.Value = value;
        }

        public ResponseBool(string strValue)
            : base()
        {
            SetStringValue(strValue);
        }

        public ResponseBool(string strValue, short type)
            : base(type)
        {
            SetStringValue(strValue);
        }

        public ResponseBool(short type)
            : base(type) { }

        public ResponseBool(QResponseRecord record)
            : base(record) { }


        private void SetStringValue(string strValue)
        {
            // Int16.Parse throws on null, blank or non-numeric text; any number other than 1, such
            // as "2", yields false.
            if (Int16.Parse(strValue) == 1)
            {
                this.Value = true;
            }
            else
            {
                this.Value = false;
            }
        }
        [DataMemberAttribute(Name = "value")] 
        public bool Value
        {
            get
            {
                if (!_Value.HasValue) {
                    //get the value out of the response info
                    //should always be zero or 1
                    //(0 = false, 1 = true)
                    Int16 respValue;

                    if (Int16.TryParse(this.ResponseInfo, out respValue)) {
                        _Value = (respValue == 1);
                    }
                    else {
                        // Text that is not a short leaves the cache empty, so each later read
                        // retries the parse and returns false.
                        Console.WriteLine("[W]Unable to parse ResponseInfo into ResponseBool._Value");
                    }
                }
                
                // Return the databound response info value or default.
                return _Value.GetValueOrDefault(false);
            }
            set
            {
                _Value = value;

                //save the value that is expected by the templates
                //0 = false, 1 = true
                if (value)
                {
                    this.ResponseInfo = "1";
                }
                else
                {
                    this.ResponseInfo = "0";
                }
            }
        }

        /// <summary>
        /// Lets a plain bool stand in for a ResponseBool, creating a response without setting a
        /// type.
        /// </summary>
        public static implicit operator ResponseBool(bool value)
        {
            return new ResponseBool(value);
        }

        public static implicit operator bool(ResponseBool value)
        {
            return value.Value;
        }

        /// <summary>
        /// When obj1 is null but obj2 exists, obj1 is replaced by a new response holding only
        /// obj2's type, not its value, and flagged changed; when both are null, no change is
        /// reported.
        /// </summary>
        public static bool MarkChanges(ref ResponseBool obj1, ResponseBool obj2)
        {
            if (obj1 != null)
            {
                return obj1.MarkChanges(obj2);
            }

            if (obj1 == null && obj2 != null)
            {
                obj1 = new ResponseBool(obj2.ResponseType);
                obj1.hasChanged = true;
                return true;
            }

            return false;
        }
    }
}
