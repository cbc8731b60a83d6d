/*
 * A question with no stored answer of its own; QuestionNumber builds on it and adds its own
 * response.
 */
using Rallato.PORep.Questionaire;
using Rallato.Questionnaire.Responses;
using System.Runtime.Serialization;

namespace Rallato.Questionnaire.Questions
{
    [DataContract]
    public class QuestionNoResponse : Question
    {
        public QuestionNoResponse()
        {}
        public QuestionNoResponse(QQuestionRecord record)
            : base(record)
        {}
    }
}
