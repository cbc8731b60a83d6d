/*
 * Carries one statement's delivery or payment status as a data contract whose serialized member
 * names differ from the property names, so StatementRefNum travels as referenceId and StatusCode
 * as status, while the rest use camel-cased names. StatusType and StatusCode use byte-backed
 * enums.
 */
using System;
using System.Runtime.Serialization;

namespace Pelnero.Common.Entities
{
    [DataContract]
    public class StatementStatus
    {
        [DataMember(Name = "submissionId")]
        public int SubmissionId { get; set; }

        [DataMember(Name = "referenceId")]
        public long StatementRefNum { get; set; }

        [DataMember(Name = "statusDate")]
        public DateTime StatusDate { get; set; }

        [DataMember(Name = "statusType")]
        public AccountSubmissionStatusType StatusType { get; set; }

        [DataMember(Name = "status")]
        public AccountSubmissionStatusCode StatusCode { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }

        /// <summary>
        /// Formats every property into one labelled line such as "SubmissionId:5,
        /// StatementRefNum:42, ..."; defined enum values print by member name.
        /// </summary>
        public override string ToString()
        {
            return string.Format("SubmissionId:{0}, StatementRefNum:{1}, StatusDate:{2}, StatusType:{3}, StatusCode:{4}, Message:{5}", 
                SubmissionId,
                StatementRefNum,
                StatusDate,
                StatusType,
                StatusCode,
                Message);
        }
    }
}
