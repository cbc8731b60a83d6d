/*
 * Free-text answer whose value is the response text itself, with no parsing or caching.
 * Constructors turn a null value into an empty string, while a response that wraps a record or is
 * built from a type alone keeps whatever text the record holds.
 */
using System.Runtime.Serialization;

using Rallato.Common.Questionaire;
using Rallato.PORep.Questionaire;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

namespace Rallato.Questionnaire.Responses
{
    [DataContract()]
    public class ResponseString : Response
    {

        public ResponseString(string value) : base() {
            if(value == null){
                this.Value = string.Empty; 
                return;
            }

            this.Value = value;
        }

        public ResponseString(string value, short type)
            : base(type)
        {
            if (value == null)
            {
                this.Value = string.Empty;
                return;
            }
            
            this.Value = value;
        }

        public ResponseString(QResponseRecord record)
            : base(record)
        {
        }

        public ResponseString(short type) : base(type) { }

        [DataMemberAttribute(Name="value")] 
        public string Value
        {
            get
            {
                return this.ResponseInfo;
            }
            set
            {
                // The base class compares this text case-sensitively, so changing only the case
                // still marks the answer as changed.
                this.ResponseInfo = value;                
            }
        }
        /// <summary>
        /// Implicit conversion to underlying string object
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static implicit operator ResponseString(string value)
        {
            return new ResponseString(value);
        }

        public static implicit operator string(ResponseString value) {
            return value.Value;
        }

#region "Markers"
        public static bool MarkChanges(ref ResponseString obj1, ResponseString obj2)
        {
            if(obj1 != null)
            {
                return obj1.MarkChanges(obj2);
            }
            // A missing current answer is created only when the new text is non-empty, so an
            // absent answer against an empty one counts as no change.
            if (obj1 == null && obj2 != null && obj2.Value.Length > 0) {
                obj1 = new ResponseString(obj2.ResponseType);
                obj1.hasChanged = true;
                return true;
            }
            return false;
        }
#endregion
    }
}
