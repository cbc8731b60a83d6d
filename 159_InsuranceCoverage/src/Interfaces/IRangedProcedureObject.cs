/*
 * Contract for an object spanning a procedure code range from BeginProc to EndProc. It carries a
 * sort key, an overlap flag, and a read-only validity check.
 */
namespace InsuranceCoverage.Interfaces
{
    public interface IRangedProcedureObject
    {
        string BeginProc { get; set; }
        string EndProc { get; set; }
        string SortValue { get; set; }
        bool IsOverlapped { get; set; }
        bool IsRangeValid { get; }
    }
}
