/*
 * Base view model contract: change notification, dirty and valid flags, Save and Refresh.
 */
using System.ComponentModel;

namespace InsuranceCoverage.Interfaces
{
    public interface IDirtySupportViewModel : INotifyPropertyChanged
    {
	    bool IsDirty { get; }
	    bool IsValid { get; }

	    bool Save();
	    void Refresh();
    }
}
