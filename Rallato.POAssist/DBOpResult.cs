namespace Rallato.POAssist
{
    public enum EDBResult
    {
        Success,
        Failed
    }

    /// <summary>
    /// The outcome of a database operation of a POAssist object.
    /// </summary>
    public class DBOpResult
    {
        public DBOpResult(EDBResult result)
        {
            Result = result;
        }

        public EDBResult Result { get; }

        public bool OperationSuccessful
        {
            get { return Result == EDBResult.Success; }
        }
    }
}
