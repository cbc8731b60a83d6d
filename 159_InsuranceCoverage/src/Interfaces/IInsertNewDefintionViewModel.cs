/*
 * View model for a dialog that asks for a new definition name. It holds title, text, editable
 * name, error text, OK enablement and result.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace InsuranceCoverage.Interfaces
{
	public interface IInsertNewDefintionViewModel : INotifyPropertyChanged
	{
		string Title { get; }
		string Text { get; }
		string Name { get; set; }
		string ErrorText { get; }
		bool OkEnabled { get; }
		DialogResult DialogResult { get; set; }
	}
}
