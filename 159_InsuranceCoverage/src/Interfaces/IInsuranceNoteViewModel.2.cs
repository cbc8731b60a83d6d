/*
 * Contract for editing one free-text insurance note, with edit mode and dirty tracking.
 */
namespace InsuranceCoverage.Interfaces
{
    public interface IInsuranceNoteViewModel : IDirtySupportViewModel
    {
        string Note { get; set; }
        bool IsEditMode { get; set; }
    }
}
