/*
 * Exception raised when a provider inactivation fails. It wraps the underlying error and replaces
 * the base message with a resource text, formatted with the failing step's name when a step is
 * given. IsCritical records whether the rollback wording was chosen; the command runner passes its
 * transaction flag as that value.
 */
using System;
using System.Runtime.Serialization;

namespace Rallato.Office.API.InactivateProvider
{
    [Serializable]
    public class InactivateProviderException : Exception
    {
        /// <summary>
        /// Message is read only from this field, because every constructor passes a null message to
        /// the base class.
        /// </summary>
        private readonly string _message;

        public InactivateProviderException(Exception innerException)
            : base(null, innerException)
        {
            IsCritical = true;
            _message = Properties.Resources.UnhandledExceptionMessageWithRollback;
        }

        public InactivateProviderException(IStepNameAware step, Exception innerException)
            : base(null, innerException)
        {
            IsCritical = true;
            _message = string.Format(Properties.Resources.UnhandledExceptionMessageWithRollback, step?.StepName);
        }

        /// <summary>
        /// When isCritical is false, the non-rollback format is used instead; a null step formats
        /// with a null name.
        /// </summary>
        public InactivateProviderException(IStepNameAware step, Exception innerException, bool isCritical)
            : base(null, innerException)
        {
            IsCritical = isCritical;

            string msgFormat = isCritical
                ? Properties.Resources.UnhandledExceptionMessageWithRollback
                : Properties.Resources.UnhandledExceptionMessage;
            _message = string.Format(msgFormat, step?.StepName);
        }

        protected InactivateProviderException(SerializationInfo info, StreamingContext context) 
            : base(info, context)
        { }

        public override string Message
        {
            get { return _message; }
        }

        public bool IsCritical { get; private set; }
    }
}
