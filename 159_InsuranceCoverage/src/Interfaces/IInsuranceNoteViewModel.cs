/*
 * Note text for the insurance screen, editable only when IsEditMode allows.
 */
namespace InsuranceCoverage.Interfaces
{
	public interface IInsuranceNoteViewModel : IDirtySupportViewModel
	{
		bool IsEditMode { get; }
		string Note { get; set; }
	}

}
