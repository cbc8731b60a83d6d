/*
 * Holds helper members of the main planner form. They switch the patient-chart view tools on or
 * off depending on the chosen layout, and they check whether the selected patient is still valid
 * before work continues. The validity check shows an error box and then refreshes or clears the
 * shared _selectedPatient object, returning true only when the patient is valid.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Event=Rallato.POAssist.EventListener.EventListener;
using Wcf = Rallato.POAssist.WCF;

using Rallato;
using Rallato.SettingsEngine;
using Rallato.Shared;
using Rallato.Shared.Forms;
using Rallato.POAssist;
using Rallato.Tx.Foundation;
using Rallato.Controls.TxPresenter;

using Brivino.Logging;
using Brivino.Logging.ErrorHandling;
using Brivino.Logging.ErrorHandling.FormatHandlers;

using Rallato.TxPlanner.DTO;
using Rallato.Common.Util;
using Rallato.Controls.Common;
using RxItem = Rallato.RxWriter.Rx.Item;



namespace Rallato.TxPlanner
{
	public partial class TxPlannerForm : System.Windows.Forms.Form, ISettingEngineAware
	{
		private static readonly ILog log = Logging.MakeLogger( typeof( TxPlannerForm ) );
		#region Class Member Variables
		#region Patient Icils		
		/// <summary>
		/// Each value is a distinct power of two, so values can be combined bitwise; for example, 5
		/// means prescription plus treatment plan.
		/// </summary>
		enum EPatientIconsStatus : long
		{
			Hasprescription =1,
			Hasreferral = 2,
			Hastreatmentplan = 4,
			Hasquestionaire = 8, 
			Hasperio = 16,
			Hasdcattachment = 32,
		};
		#endregion

		#endregion
		#region Class Methods
		/// <summary>
		/// The three chart sub-view tools are enabled only for the two layout keys that include the
		/// patient chart. Any other string, including null, disables them. Keys must match the
		/// toolbar tool keys exactly, including the space before "_".
		/// </summary>
		private void SetChartingViewMenuItemsState(string menuString)
		{
			if (menuString == "View_Layout_View Case Detail with Patient Chart"
				|| menuString == "View_Layout_View Patient Chart Only")
			{
				ultraToolbarsManager1.Tools["View_Layout_Patient Chart _Charting View"].SharedProps.Enabled = true;
				ultraToolbarsManager1.Tools["View_Layout_Patient Chart _Arch View"].SharedProps.Enabled = true;
				ultraToolbarsManager1.Tools["View_Layout_Patient Chart _Model View"].SharedProps.Enabled = true;
			}
			else
			{
				ultraToolbarsManager1.Tools["View_Layout_Patient Chart _Charting View"].SharedProps.Enabled = false;
				ultraToolbarsManager1.Tools["View_Layout_Patient Chart _Arch View"].SharedProps.Enabled = false;
				ultraToolbarsManager1.Tools["View_Layout_Patient Chart _Model View"].SharedProps.Enabled = false;
			}
		}

		/// <summary>
		/// Returns true only for ValidPatient. A head-of-house mismatch refreshes the patient and
		/// returns false, so the caller should stop and let the user retry. An invalid patient is
		/// cleared. Any status not listed also yields false.
		/// </summary>
		private bool IsPatStillValid()
		{
			bool success = false;

			Rallato.POAssist.Patient.EPatientValidStatus patStatus = _selectedPatient.IsStillValidPatient;

			switch (patStatus)
			{
				case (Rallato.POAssist.Patient.EPatientValidStatus.HeadOfHouseValidNo):
					System.Windows.Forms.MessageBox.Show("The current patient's head-of-house is no longer valid. A Family Edit may have taken place at another workstation.\n\nA Refresh will be performed. Please try again.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);
					// Runs after the modal message box closes, so the refresh happens only once
					// the user has acknowledged the error.
					_selectedPatient.Refresh();
					break;

				case (Rallato.POAssist.Patient.EPatientValidStatus.NotValidPatient):
					System.Windows.Forms.MessageBox.Show("The current patient information is no longer valid. The patient or family may have been deleted at another workstation.\n\nThe patient will be cleared and the module may be closed.", "Pelnero Dental Systems", MessageBoxButtons.OK, MessageBoxIcon.Error);
					_selectedPatient.Clear(true);
					break;

				case (Rallato.POAssist.Patient.EPatientValidStatus.ValidPatient):
					success = true;
					break;
			}

			return success;
		}
		#endregion
	}
}
