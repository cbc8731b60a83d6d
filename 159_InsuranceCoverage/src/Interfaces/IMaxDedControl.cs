/*
 * Contract for a grid that can add, edit and delete rows.
 */
namespace InsuranceCoverage.Interfaces
{
    public interface IMaxDedControl
    {   
        void AddRow();
        void EditRow();
        void DeleteRow();
    }
}
