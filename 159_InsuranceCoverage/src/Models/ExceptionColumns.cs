namespace InsuranceCoverage.Models
{
    /// <summary>
    /// The exceptions grid's columns, by index, in the order the grid shows them.
    /// </summary>
    public enum ExceptionColumns
    {
        FROM_PROC = 0,
        TO_PROC = 1,
        SERVICE_DESC = 2,
        WAITING_PERIOD_VALUE = 3,
        DOWNGRADE_TO_PROC = 4,
        DOWNGRADE_TO_FLAG = 5,
        AGE_MAX = 6,
        AGE_MIN = 7,
        COVERS_ONLY = 8,
        FREQUENCY = 9,
        SHARES_FREQUENCY = 10,
        SAME_DAY = 11,
        NOTE = 12
    }
}
