/*
 * Base class for a questionnaire answer: every value lives in one QResponseRecord, whose
 * ResponseInfo string each subclass reads and writes in its own text format. Constructors either
 * start a new record or wrap one loaded elsewhere, and Save fills in the set, question and type
 * before inserting the record. Equality compares the runtime type and the raw ResponseInfo text,
 * and MarkChanges turns that comparison into the serialized hasChanged flag.
 */
using System;
using System.Runtime.Serialization;

using Rallato.Common.Questionaire;
using Rallato.PORep.Questionaire;
using Rallato.Persist;
using Rallato.Persist.Core;
using Rallato.Persist.Common;

namespace Rallato.Questionnaire.Responses
{
    [DataContract()]
    public class Response
    {
        QResponseRecord _qResponseRecord;

        protected Response()
        {
            _qResponseRecord = new QResponseRecord();
        }

        protected Response(short type)
            : this()
        {
            ResponseType = type;
        }

        protected Response(QResponseRecord record)
        {
            _qResponseRecord = record;
        }

        /// <summary>
        /// The data-contract serializer does not run constructors, so without this hook the record
        /// would be null when a serialized member setter, such as ResponseType, writes through to
        /// it.
        /// </summary>
        [OnDeserializing()]
        private void OnDeserializing(StreamingContext c)
        {
            _qResponseRecord = new QResponseRecord();
        }

        public int ResponseUniqueId
        {
            get { return _qResponseRecord.ResponseUniqueId; }
        }

        public int ResponseSetUniqueId
        {
            get { return _qResponseRecord.ResponseSetUniqueId; }
            set { _qResponseRecord.ResponseSetUniqueId = value; }
        }

        public int QuestionUniqueId
        {
            get { return _qResponseRecord.QuestionUniqueId; }
            set { _qResponseRecord.QuestionUniqueId = value; }
        }

        /// <summary>
        /// a direct mapping to EQNewPatientInfoTypes
        /// </summary>
        [DataMemberAttribute(Name = "type")]
        public short ResponseType
        {
            // The record stores the type as the EQNewPatientInfoTypes enum, so the short is cast
            // on each read and write without any range check.
            get { return (short)_qResponseRecord.ResponseType; }
            set { _qResponseRecord.ResponseType = (EQNewPatientInfoTypes)value; }
        }

        protected string ResponseInfo
        {
            get { return _qResponseRecord.ResponseInfo; }
            set { _qResponseRecord.ResponseInfo = value; }
        }

        /// <summary>
        /// save a new response with the given set of info.
        /// </summary>
        /// <param name="responseSetUniqueId">the response set id generated when a new record is created</param>
        public bool Save (int responseSetUniqueId, int questionUniqueId, short type, Connection con)
        {
            ResponseSetUniqueId = responseSetUniqueId;
            QuestionUniqueId = questionUniqueId;
            ResponseType = type;

            return _qResponseRecord.Insert(con);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            Response objResp = obj as Response;

            if (objResp == null)
                return false;

            // If this and obj do not refer to the same type, then they are not equal.
            if (this.GetType() != objResp.GetType())
                return false;

            // Ordinal, case-sensitive comparison in which two nulls are equal, so "Yes" and "yes"
            // differ while two blank responses of the same type match.
            return string.Equals(this.ResponseInfo, objResp.ResponseInfo);
        }
        public override int GetHashCode()
        {
            return this.ResponseInfo == null ? 0 : this.ResponseInfo.GetHashCode();
        }
        [DataMemberAttribute()]
        public bool hasChanged { get; set; }
        [DataMemberAttribute()]
        public bool isRequired { get; set; }

        public virtual bool MarkChanges(object obj)
        {
            // A null argument or one of a different type never compares equal, so either sets
            // hasChanged to true.
            hasChanged = !Equals(obj);
            return hasChanged;
        }
    }
}
