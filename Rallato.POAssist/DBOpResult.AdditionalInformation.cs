namespace Rallato.POAssist
{
    /// <summary>Why a database operation did not go through, where the operation can tell.</summary>
    public enum EDBAdditionalInformation
    {
        None,
        // The row was changed on another workstation since it was read
        ConcurrencyException
    }

    public partial class DBOpResult
    {
        public EDBAdditionalInformation AdditionalInformation { get; set; }
    }
}
