namespace Rallato.POAssist
{
    public enum EDBResult
    {
        Success,
        Failed,
        // Saved while the connection runs without a transaction: callers count it as a success
        SuccessTransactionDisabled,
        // The values were refused before anything was written (AdditionalInfoText: "code:message")
        ValidationError,
        NoAction,
        // Done, with something the user is told about (e.g. merged, but a source could not be deleted)
        SuccessWithMessage,
        // The record was deleted at another workstation while it was edited here (the update-patient-info tabs count it as done)
        RecordDeleted,
        // Written in the caller's open transaction, which the caller commits (the payment plan task's run)
        SuccessWithNoCommit
    }

    /// <summary>
    /// The outcome of a database operation of a POAssist object.
    /// </summary>
    public partial class DBOpResult
    {
        public DBOpResult(EDBResult result)
        {
            Result = result;
        }

        public EDBResult Result { get; }

        /// <summary>What went wrong, where the operation tells.</summary>
        public string AdditionalInfoText { get; set; }

        public bool OperationSuccessful
        {
            get { return Result == EDBResult.Success; }
        }
    }
}
