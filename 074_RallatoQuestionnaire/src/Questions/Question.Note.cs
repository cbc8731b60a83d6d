/*
 * A free-text note question, stored with a line count for its entry box. The line count is packed
 * into the base DefaultResponse as "lines:text". The overridden DefaultResponse unpacks it on
 * first read, and both the text and NumberOfLines setters pack it again. The answer lives in a
 * lazily created ResponseString. ResponseOrDefault serves that answer, or a throwaway response
 * made from the default text when there is none.
 */
using Rallato.Common.Misc;
using Rallato.Common.Questionaire;
using Rallato.Persist.Core;
using Rallato.PORep.Questionaire;
using Rallato.Questionnaire.Responses;
using System;
using System.Runtime.Serialization;

namespace Rallato.Questionnaire.Questions
{
    [DataContract]
    public class QuestionNote : QuestionSimple
    {
        private string _DefaultResponse = null;
        private ResponseString _Response = null;
        /// <summary>
        /// Starts at one line; changed only by a successful parse of the stored prefix or by the
        /// setter.
        /// </summary>
        private int _NumberOfLines = 1;

        public QuestionNote()
        {
        }

        public QuestionNote(QQuestionRecord record)
            : base(record)
        {
            init();
        }

        public override string DefaultResponse
        {
            get
            {
                // Parsed once: "3:None" sets NumberOfLines to 3 and the text to "None", and "3:"
                // gives an empty text. With no colon, a leading colon or a prefix that isn't a
                // number, the text stays null and parsing is tried again on the next read.
                if (_DefaultResponse == null)
                {
                    int colonPos = base.DefaultResponse.IndexOf(":", StringComparison.InvariantCulture);
                    if (colonPos > 0)
                    {
                        try
                        {
                            _NumberOfLines = int.Parse(base.DefaultResponse.Substring(0, colonPos));

                            if (base.DefaultResponse.Length > colonPos + 1)
                            {
                                _DefaultResponse = base.DefaultResponse.Substring(colonPos + 1);
                            }
                            else
                            {
                                _DefaultResponse = "";
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                return _DefaultResponse;
            }
            // Setting the text writes "lines:text" back to the base. Example: NumberOfLines 4 and
            // text "N/A" store "4:N/A".
            set
            {
                _DefaultResponse = value;
                SetDefaultResponseText();
            }
        }


        // Data Members
        [DataMember(Name = "response")]
        public override ResponseString ResponseOrDefault
        {
            get
            {
                // A real answer wins; otherwise a new response is built on each read and never
                // stored, so reading this creates no answer to save.
                if (_Response != null)
                {
                    return this.Response;
                }
                //There is no actual response so send back default value
                ResponseString response = new ResponseString(this.DefaultResponse, (short)Type);
                response.isRequired = IsRequired;
                return response;
            }
            set
            {
                this.Response = value;
            }
        }


        [DataMember(Name = "numberOfLines")]
        public int NumberOfLines
        {
            get
            {
                return _NumberOfLines;
            }
            // Changing the line count also rewrites the packed base string so it keeps the current
            // text.
            set
            {
                _NumberOfLines = value;
                SetDefaultResponseText();
            }
        }

        // CODE
        private void init()
        {
            string defaultResponse = this.DefaultResponse;
        }

        [DataMember]
        public bool isUsedToUpdatePatientInfo
        {
            get
            {
                return IsUsedToUpdatePatientInfo;
            }
            set
            {
                IsUsedToUpdatePatientInfo = value;
            }
        }

        private void SetDefaultResponseText()
        {
            // Reads the DefaultResponse getter, which may first unpack the current base value.
            base.DefaultResponse = NumberOfLines.ToString() + ":" + DefaultResponse;
        }
        public ResponseString Response
        {
            get
            {
                if (_Response == null)
                {
                    // Created on demand with the question's type and required flag, so reading
                    // Response always gives an object that SaveResponses will then save.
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
        public override bool SaveResponses(int responseSetUniqueId, Connection con = null)
        {
            bool retval = true;
            // Only an answer that was actually created or loaded is saved.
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
                QuestionNote auestion = (QuestionNote)other;
                // Passes the field by reference so the response helper can compare it with the
                // other question's answer and assign it.
                ResponseString.MarkChanges(ref _Response, auestion.Response);
                // Notes that update patient information are always marked as changed. Reading
                // Response here creates an answer if none exists.
                if (this.isUsedToUpdatePatientInfo)
                {
                    this.Response.hasChanged = true;
                }
            }
            // Always returns false; callers must read HasChanged for the result.
            return false;
        }

        public override bool HasChanged
        {
            get
            {
                // Checks the field first so that asking does not create an empty answer.
                if ((_Response != null) && (Response.hasChanged))
                {
                    return true;
                }
                return false;
            }
            set
            {
                Response.hasChanged = value;
            }
        }

        public override bool AddResponse(QResponseRecord record)
        {
            Response = new ResponseString(record);
            return true;
        }
    }
}
