using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Rallato.Common.Progress;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;

namespace Rallato.Controls.ProgressNotes
{
	/// <summary>
	/// The patient's progress notes: the procedures and notes of the patient's progress, newest first.
	/// When the patient's information changes, the list is read again, and the host hears whether the
	/// treatment-planned procedures changed with it (not when another patient is chosen).
	/// </summary>
	public partial class ProgressNotes : UserControl
	{
		/// <summary>The module the control stands in.</summary>
		public enum EProgressFlavor
		{
			Chart,
			TxPlanner,
			FormFlavor
		}

		public delegate void CheckForTPProcedure(bool procedureChanged, ProgressNotes sender);

		/// <summary>Raised after the list was read again on a change of the patient's information.</summary>
		public event CheckForTPProcedure CheckForTPProcedureChanged;

		private readonly ListView _list = new ListView();
		private Patient _patient;
		private bool _showReferrals = true;
		private string _plannedProcedures = string.Empty;

		public ProgressNotes()
		{
			_list.Dock = DockStyle.Fill;
			_list.View = View.Details;
			_list.FullRowSelect = true;
			foreach (string column in new[] { "Date", "Tooth", "Surface", "Code", "Description", "Status", "Provider", "Amount" })
				_list.Columns.Add(column, column == "Description" ? 220 : 70);
			Controls.Add(_list);
			_list.SelectedIndexChanged += (s, e) => SelectionChanged?.Invoke(this, new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs(typeof(ListViewItem)));
		}

		public EProgressFlavor Flavor { get; set; }

		public Patient SelectedPatient
		{
			get { return _patient; }
			set
			{
				if (_patient != null)
				{
					_patient.InfoChangedEvent -= Patient_InfoChangedEvent;
					_patient.Progress.Items.InfoChangedEvent -= Items_InfoChangedEvent;
				}
				_patient = value;
				if (_patient != null)
				{
					_patient.InfoChangedEvent += Patient_InfoChangedEvent;
					_patient.Progress.Items.InfoChangedEvent += Items_InfoChangedEvent;
				}
				FillList();
			}
		}

		/// <summary>Whether procedures referred out are listed.</summary>
		public bool ShowReferrals
		{
			get { return _showReferrals; }
			set
			{
				if (_showReferrals == value)
					return;
				_showReferrals = value;
				FillList();
				ShowReferralStateChanged?.Invoke(value, this);
			}
		}

		internal ListView List
		{
			get { return _list; }
		}

		private void Patient_InfoChangedEvent(object sender, POAEventArgs e)
		{
			string before = _plannedProcedures;
			FillList();
			// Another patient is no change of the shown patient's planned procedures.
			if (e.Reason != EInfoChangedReason.changePatient && e.Reason != EInfoChangedReason.newPatient)
				CheckForTPProcedureChanged?.Invoke(before != _plannedProcedures, this);
		}

		private void FillList()
		{
			_list.BeginUpdate();
			_list.Items.Clear();
			_plannedProcedures = string.Empty;
			if (_patient != null && _patient.PatientId != 0)
			{
				StringBuilder planned = new StringBuilder();
				IEnumerable<ProcedureContainer> shown = _filter != null ? _filter.FilteredProcedures : (IEnumerable<ProcedureContainer>)_patient.Progress.Items;
				foreach (ProcedureContainer proc in shown.OrderByDescending(p => p.Date).ThenByDescending(p => p.ProcedureId))
				{
					if (proc.IsInvalidated || (!_showReferrals && proc.ReferralType != 0))
						continue;
					if (IsPlanned(proc.ChartStatus))
						planned.Append(proc.ProcedureId).Append(':').Append(proc.Amount).Append(':').Append(proc.TxCaseId).Append(';');
					ListViewItem row = new ListViewItem(proc.Date.ToShortDateString());
					row.SubItems.Add(proc.ToothString);
					row.SubItems.Add(proc.Surface);
					row.SubItems.Add(proc.AdaCode);
					row.SubItems.Add(string.IsNullOrEmpty(proc.Note) ? proc.Description : proc.Description + " - " + proc.Note);
					row.SubItems.Add(proc.ChartStatus.ToString());
					row.SubItems.Add(proc.ProviderId);
					row.SubItems.Add(proc.Amount.ToString("C"));
					row.Tag = proc;
					_list.Items.Add(row);
				}
				_plannedProcedures = planned.ToString();
			}
			_list.EndUpdate();
		}

		private static bool IsPlanned(EChartStatus status)
		{
			return status == EChartStatus.TreatmentPlanA || status == EChartStatus.TreatmentPlanB || status == EChartStatus.TreatmentPlanC;
		}
	}
}
