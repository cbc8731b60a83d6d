/*
 * Gates chart printing on the PrintCharts_ProgressNotes permission, shows a PrintPatientChart
 * options dialog, and on OK builds a ProgressFilter over the patient's progress items from the
 * dialog's view flags. It then passes the patient, filter, dialog and any loaded notation ink to
 * one of ProgNotesBiz or ChartReportBiz. Any exception raised on the way is shown to the user in a
 * message box instead of propagating.
 */
using System;
using System.Windows.Forms;
using Rallato.Common;
using Rallato.Common.Reports;
using Rallato.Common.Security;
using Rallato.Controls;
using Rallato.POAssist;
using Rallato.POAssist.Progress;
using Rallato.Shared.Forms;
using Rallato.Shared.Legacy;
using Rallato.Shared.Nondb;
using Microsoft.Ink;

namespace Rallato.RptArchitect.Chart
{
	public class ChartBiz
	{
		PrintPatientChart _patientChartDlg;
		Ink _notationsInk;

		ProgressFilter _pFilter;
		/// <summary>
		/// The shared print-options manager, handed to each dialog this instance creates.
		/// </summary>
		PatientPrintOptionsManager _PPOManager = PatientPrintOptionsManager.TheInstance;
		public ChartBiz()
		{
			_patientChartDlg = null;
			_pFilter = null;
			_notationsInk = null;
		}
		public void RunReport(Patient pat, byte[] notationsStrokes)
		{
			if (!Password.CheckRights(EPermission.PrintCharts_ProgressNotes))
				return;

			try
			{
				_patientChartDlg = new PrintPatientChart(_PPOManager);

				// Notation ink is optional; the strokes are only loaded into an Ink object when
				// they are supplied.
				if (notationsStrokes != null)
				{
					_notationsInk = new Ink();
					_notationsInk.Load(notationsStrokes);
				}

				// Cancelling the dialog ends the method without building a filter or running any
				// report.
				if (_patientChartDlg.ShowDialog() == DialogResult.OK)
				{
					_pFilter = new ProgressFilter(pat.Progress.Items);
					_pFilter.ViewClinicalNotes   = _patientChartDlg.ViewClinicalNotes;
					_pFilter.ViewCompletedWork   = _patientChartDlg.ViewCompletedWork;
					_pFilter.ViewConditions      = _patientChartDlg.ViewConditions;
					_pFilter.ViewExams           = _patientChartDlg.ViewExams;
					_pFilter.ViewExistingWork    = _patientChartDlg.ViewExistingWork;
					_pFilter.ViewTreatementPlan  = _patientChartDlg.ViewTreatmentPlan;

					//Progress
					if (_patientChartDlg.ProgressNotesReportSelected)
					{
						// The dialog's report choice picks the target: progress notes when
						// selected, otherwise the chart report, with the same arguments either
						// way.
						ProgNotesBiz progNotesBiz = new ProgNotesBiz();
						progNotesBiz.RunReport(pat, _pFilter, _patientChartDlg, _notationsInk);

					}
					else
					{
						//Chart
						ChartReportBiz chartReportBiz = new ChartReportBiz();
						chartReportBiz.RunReport(pat, _pFilter, _patientChartDlg, _notationsInk);

					}			
				}
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message);
			}
		}

	}
}
