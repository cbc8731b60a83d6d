/*
 * The exception for archive failures, carrying a formatted message and a flag saying whether the
 * failure is critical. The base message is passed as null, and Message returns the message built
 * in the constructor instead.
 */
using System;
using System.Runtime.Serialization;
using Pelnero.Family.Properties;

namespace Pelnero.Family.Business.PatientArchive
{
    [Serializable]
    public class PatientArchiveException : Exception
    {
        /// <summary>
        /// PatientArchivator uses this when loading the context fails. It is always critical, and
        /// the rollback text is used without formatting.
        /// </summary>
        public PatientArchiveException( Exception innerException )
            : base( message: null, innerException: innerException )
        {
            IsCritical = true;
            _message   = Resources.UnhandledExceptionMessageWithRollback;
        }

        /// <summary>
        /// If step is null, String.Format puts an empty string where the step name goes.
        /// </summary>
        public PatientArchiveException( IStepNameAware step, Exception innerException )
            : base( message: null, innerException: innerException )
        {
            IsCritical = true;
            _message   = String.Format( Resources.UnhandledExceptionMessageWithRollback, step?.StepName );
        }

        /// <summary>
        /// isCritical chooses the text: true picks the rollback message and false picks the plain
        /// one. PatientArchivator passes whether the steps ran in a transaction.
        /// </summary>
        public PatientArchiveException( IStepNameAware step, Exception innerException, bool isCritical )
            : base( message: null, innerException: innerException )
        {
            IsCritical = isCritical;

            string format = isCritical
                          ? Resources.UnhandledExceptionMessageWithRollback
                          : Resources.UnhandledExceptionMessage;

            _message = String.Format( format, step?.StepName );
        }

        /// <summary>
        /// This constructor is what serialization calls to rebuild the exception.
        /// </summary>
        protected PatientArchiveException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }

        /// <summary>
        ///     Gets a message that describes the current exception.
        /// </summary>
        public override string Message
        {
            get { return _message; }
        }

        public bool IsCritical { get; private set; }

        private readonly string _message;
    }
}
