using System.Collections;

namespace Rallato.Controls.Tx
{
	/// <summary>Raised after the selection in the explorer bar's case tree changed.</summary>
	public delegate void AfterSelection_Changed(object sender, TxSelectionEventArgs e);

	/// <summary>The kind of change that a treatment sub-panel reports.</summary>
	public enum SubControlInfoChangeType
	{
		InfoAdded,
		InfoDeleted,
		InfoModified
	}

	/// <summary>
	/// The treatment explorer bar as the Treatment Planner and the Chart drive it: the patient it
	/// shows, the case selected in it, and the selection event.
	/// </summary>
	public interface ITxExplorerBar
	{
		Rallato.POAssist.Patient SelectedPatient { get; set; }

		Rallato.POAssist.Progress.TxCases.TxCase CurrentCase { get; set; }

		event AfterSelection_Changed AfterSelection_ChangedHandler;
	}
}
