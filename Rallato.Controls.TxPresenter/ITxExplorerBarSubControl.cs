using Rallato.POAssist;
using Rallato.POAssist.Progress.TxCases;

namespace Rallato.Controls.TxPresenter
{
	/// <summary>A panel of the treatment explorer bar: it shows the patient's selected case.</summary>
	public interface ITxExplorerBarSubControl
	{
		void SetCase(TxCase txCase);

		void SetPatient(Patient pat);

		void DataRefresh();
	}
}
