namespace Rallato.PORep
{
    /// <summary>
    /// Values of ProcedureCodeRecord.Condition: None for a procedure code that is not a diagnosis
    /// (condition) code.
    /// </summary>
    public static class Condition
    {
        public const short None = 0;
    }
}
