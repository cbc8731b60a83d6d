/*
 * A numeric question keeps its default as text in the base and exposes it as a nullable int
 * through a new DefaultResponse. The answer is a lazily created ResponseInt. When no answer
 * exists, ResponseOrDefault hands out a throwaway one that carries the default formatted for
 * display. Saving writes only an answer that exists. MarkChanges hands the comparison to
 * ResponseInt.
 */
using Rallato.Common.Misc;
using Rallato.Common.Questionaire;
using Rallato.Persist.Core;
using Rallato.Questionnaire.Responses;
using Rallato.PORep.Questionaire;
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Rallato.Questionnaire.Questions
{
    [DataContract]
    public class QuestionNumber : QuestionNoResponse
    {
        private int? _DefaultResponse = null;
        private ResponseInt _Response = null;

        public QuestionNumber()
        {
        }

        public QuestionNumber(QQuestionRecord record)
            : base(record)
        {
        }


        /// <summary>
        /// Hides the base string property, so code holding this object as a base-class type still
        /// sees the raw text.
        /// </summary>
        public new int? DefaultResponse
        {
            get
            {
                int defaultResponse;
                // Uses currency-style parsing in the current culture: in an en-US culture "$1,200"
                // gives 1200. The result is cached once parsed, while text that can't be parsed
                // returns null and is tried again on each read.
                if (!_DefaultResponse.HasValue && base.DefaultResponse != null && base.DefaultResponse.Length > 0 && int.TryParse(base.DefaultResponse, NumberStyles.Currency, CultureInfo.CurrentCulture, out defaultResponse))
                {
                    _DefaultResponse = defaultResponse;
                }
                return _DefaultResponse;
            }
            set
            {
                _DefaultResponse = value;
                if (_DefaultResponse.HasValue)
                {
                    // Writes plain digits without grouping, which the getter can parse back.
                    base.DefaultResponse = _DefaultResponse.Value.ToString();
                }
                else
                {
                    base.DefaultResponse = string.Empty;
                }
            }
        }

        public ResponseInt Response
        {
            get
            {
                if (_Response == null)
                {
                    // Created on demand with the question's type and required flag.
                    _Response = new ResponseInt((short)Type);
                    _Response.isRequired = IsRequired;
                }
                return _Response;
            }
            set
            {
                _Response = value;
                if (value != null)
                {
                    _Response.ResponseType = (short)Type;
                    _Response.isRequired = IsRequired;
                }
            }
        }

        [DataMember(Name = "response")]
        public new ResponseInt ResponseOrDefault
        {
            get
            {
                if (_Response != null)
                {
                    return this.Response;
                }
                //There is no actual response so send back default value
                ResponseInt response = new ResponseInt((short)Type);
                // The default is shown with group separators and no decimals in the current
                // culture, so 1200 appears as "1,200" in en-US.
                response.DefaultValue = DefaultResponse != null ? DefaultResponse.Value.ToString("N0") : null;
                response.isRequired = IsRequired;
                return response;
            }
            set
            {
                // Assigns the field directly, so unlike the Response setter it does not stamp type
                // or required flag onto the value.
                this._Response = value;
            }
        }

        public override bool SaveResponses(int responseSetUniqueId, Connection con = null)
        {
            bool retval = true;
            if (_Response != null)
            {
                retval = _Response.Save(responseSetUniqueId, this.UniqueID, (short)Type, con);
            }
            return retval;
        }

        public override bool MarkChanges(Question other)
        {
            if (other.UniqueID == this.UniqueID)
            {
                QuestionNumber auestion = (QuestionNumber)other;
                // Passes the field by reference so the helper can compare it with the other answer
                // and assign it. The method always returns false; HasChanged carries the result.
                ResponseInt.MarkChanges(ref _Response, auestion.Response);
            }
            return false;
        }

        public override bool HasChanged
        {
            get
            {
                // Checks the field first so that asking does not create an empty answer.
                if ((_Response != null) && (this.Response.hasChanged))
                {
                    return true;
                }
                return false;
            }
        }
        public override bool AddResponse(QResponseRecord record)
        {
            Response = new ResponseInt(record);
            return true;
        }
    }
}
