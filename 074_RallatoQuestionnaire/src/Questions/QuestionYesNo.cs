/*
 * Holds a yes/no answer coded as a short, where 1 and 0 are the two answers and 2 means
 * unanswered. The default comes from the base string default, which is parsed once and cached.
 * That default seeds the response when Response is first read. ResponseOrDefault is the serialized
 * form, mapping 2 to null and back. Saving and change checks act only once the response field
 * exists.
 */
using Rallato.PORep.Questionaire;
using Rallato.POAssist;
using Rallato.Questionnaire.Responses;
using System;
using System.Runtime.Serialization;
using Rallato.Persist.Core;
using System.Windows.Forms;

namespace Rallato.Questionnaire.Questions
{
    [DataContract]
    public class QuestionYesNo : QuestionNoResponse
    {
        /// <summary>
        /// Cache for the parsed default. It stays null until a parse succeeds or a value is set.
        /// </summary>
        private short? _DefaultResponse = null;
        private ResponseShort _Response = null;
        public QuestionYesNo() : base()
        {

        }

        public QuestionYesNo(QQuestionRecord record) : base(record)
        {

        }

        public new short DefaultResponse
        {
            get
            {
                short tempResponse;
                // Example: a base default of "1" gives 1, "0" gives 0 and "5" gives 2. Text that
                // does not parse leaves the cache null, so it is parsed again on each read and 2
                // is returned.
                if ((_DefaultResponse == null)
                    && (short.TryParse(base.DefaultResponse, out tempResponse)))
                {
                    if (tempResponse == 1)
                    {
                        _DefaultResponse = 1;
                    }
                    else if (tempResponse == 0)
                    {
                        _DefaultResponse = 0;
                    }
                    else
                    {
                        _DefaultResponse = 2;
                    }
                }

                return _DefaultResponse ?? 2;
            }
            set
            {
                _DefaultResponse = value;
                // Keeps the base string in step as "1", "0" or "2"; any other value is written as
                // "2".
                if (value == 1)
                {
                    base.DefaultResponse = "1";
                }
                else if (value == 0)
                {
                    base.DefaultResponse = "0";
                }
                else
                {
                    base.DefaultResponse = "2";
                }
            }
        }

        public ResponseShort Response
        {
            get
            {
                if (_Response == null)
                {
                    // Seeded from DefaultResponse, so a first read records the default as the
                    // answer.
                    _Response = new ResponseShort(DefaultResponse, (short)Type);
                    _Response.isRequired = isRequired;
                }
                return _Response;
            }
            set
            {
                _Response = value;
                if (_Response != null)
                {
                    _Response.ResponseType = (short)Type;
                    _Response.isRequired = isRequired;
                }
            }
        }

        [DataMember(Name = "response")]
        public new short? ResponseOrDefault
        {
            get
            {
                // Reading Response creates the field, so after serializing this property
                // SaveResponses also saves the default value.
                if ((Response.Value == 0) || (Response.Value == 1))
                {
                    return Response.Value;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (value != null)
                {
                    // Uses ResponseShort's explicit conversion from short; null becomes 2, the
                    // unanswered code.
                    Response = (ResponseShort)(short)value;
                }
                else
                {
                    Response = (ResponseShort)2;
                }
            }
        }

        [DataMember(Name = "isRequired")]
        public new bool isRequired
        {
            get
            {
                return base.IsRequired;
            }
            set
            {
                base.IsRequired = value;
            }
        }

        public override bool SaveResponses(int responseSetUniqueId, Connection con = null)
        {
            bool result = true;
            if (_Response != null)
                result = _Response.Save(responseSetUniqueId, UniqueID, (short)Type, con);

            return result;
        }

        public override bool MarkChanges(Question other)
        {
            if (other.UniqueID == this.UniqueID)
            {
                QuestionYesNo otherSimple = (QuestionYesNo)other;
                ResponseShort.MarkChanges(ref _Response, otherSimple.Response);
            }

            return false;
        }

        public override bool HasChanged
        {
            get
            {
                // The field is checked first so that asking does not create a response.
                return ((_Response != null) && Response.hasChanged);
            }
        }

        public override bool AddResponse(QResponseRecord record)
        {
            Response = new ResponseShort(record);

            return true;
        }
    }
}
