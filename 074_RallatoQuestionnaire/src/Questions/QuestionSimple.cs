/*
 * Holds one free-text answer whose response type is the question's own Type. Saving and change
 * checks read the _Response field directly, so showing a default through ResponseOrDefault does
 * not create a stored answer. Only AddResponse, an assignment or a read of Response creates one,
 * and after that it is saved and compared.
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
    public class QuestionSimple : QuestionNoResponse
    {
        private ResponseString _Response = null;
        public QuestionSimple() : base()
        {

        }

        public QuestionSimple(QQuestionRecord record) : base(record)
        {

        }

        /// <summary>
        /// Forwards to the base default; being virtual, subclasses can replace it.
        /// </summary>
        public virtual new string DefaultResponse
        {
            get
            {
                return base.DefaultResponse;
            }
            set
            {
                base.DefaultResponse = value;
            }
        }

        public ResponseString Response
        {
            get
            {
                if (_Response == null)
                {
                    _Response = new ResponseString((short)Type);
                    _Response.isRequired = IsRequired;
                }
                return _Response;
            }
            set
            {
                _Response = value;
                if (_Response != null)
                {
                    _Response.ResponseType = (short)Type;
                    _Response.isRequired = IsRequired;
                }
            }
        }

        [DataMember(Name = "response")]
        public virtual ResponseString ResponseOrDefault
        {
            get
            {
                // Without a stored answer, a new response built from DefaultResponse is returned
                // on each read and not kept, so serializing leaves nothing to save.
                if (_Response != null)
                {
                    return Response;
                }
                else
                {
                    ResponseString response = new ResponseString(DefaultResponse, (short)Type);
                    response.isRequired = IsRequired;
                    return response;
                }
            }
            set
            {
                Response = value;
            }
        }

        public override bool SaveResponses(int responseSetUniqueId, Connection con = null)
        {
            bool result = true;

            // When no answer was created, nothing is saved and true is returned.
            if (_Response != null)
                result = _Response.Save(responseSetUniqueId, UniqueID, (short)Type, con);

            return result;
        }

        public override bool MarkChanges(Question other)
        {
            if (other.UniqueID == this.UniqueID)
            {
                QuestionSimple otherSimple = (QuestionSimple)other;
                // Reading otherSimple.Response creates an empty response on the other question if
                // it had none.
                ResponseString.MarkChanges(ref _Response, otherSimple.Response);
            }

            return false;
        }

        /// <summary>
        /// The Response getter creates an empty response on first read, so the backing field is checked.
        /// </summary>
        public override bool HasChanged
        {
            get
            {
                return ((_Response != null) && _Response.hasChanged);
            }
            set
            {
                // Goes through Response, so an empty response is created first if none exists.
                Response.hasChanged = true;
            }
        }

        public override bool AddResponse(QResponseRecord record)
        {
            Response = new ResponseString(record);

            return true;
        }
    }
}
