using System;
using System.Collections.Generic;
using System.Linq;
using Rallato.Persist;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.TxCases;
using Rallato.PORep.Misc.SelectPatient;
using Rallato.PORep.Progress;
using Rallato.PORep.TreatmentPlan;
using Rallato.Shared.Nondb;

namespace Rallato.RptArchitect.Treatment
{
	/// <summary>
	/// What the practice-wide case loader keeps: the cases (admin.txcase) that pass CaseFilter, of the
	/// patients that PatientFilter gives a record for (null leaves the case out), with the procedures
	/// (admin.fullproclog) that pass ProcedureFilter.
	/// </summary>
	public class TxTreatmentPraticeFilter
	{
		public Predicate<TxCaseRecord> CaseFilter;
		public Func<TxCaseRecord, SelectPatientRecord> PatientFilter;
		public Predicate<ProcedureRecord> ProcedureFilter;
	}

	/// <summary>Reads the treatment cases of the whole practice through a filter, one TreatmentCases a patient.</summary>
	public static class TxTreatmentPraticeLoader
	{
		/// <summary>
		/// The patients' cases, in the order of the patients' names (last, first); each patient's
		/// collection holds only the cases and procedures that pass the filter. A cancel in the abort
		/// dialog ends the reading with the patients read so far.
		/// </summary>
		public static TreatmentCases[] LoadPraticeCasesByFilter(TxTreatmentPraticeFilter filter, IAbortDlg abortDlg)
		{
			var casesByPatient = new Dictionary<int, HashSet<int>>();
			var names = new Dictionary<int, string>();
			foreach (TxCaseRecord caseRecord in EntityCollection<TxCaseRecord>.LoadAll())
			{
				if (filter.CaseFilter != null && !filter.CaseFilter(caseRecord))
					continue;
				if (!casesByPatient.ContainsKey(caseRecord.PatientId))
				{
					SelectPatientRecord patientRecord = filter.PatientFilter != null ? filter.PatientFilter(caseRecord) : new SelectPatientRecord(caseRecord.PatientId);
					if (patientRecord == null)
						continue;
					names[caseRecord.PatientId] = patientRecord.LastName + ", " + patientRecord.FirstName;
					casesByPatient[caseRecord.PatientId] = new HashSet<int>();
				}
				casesByPatient[caseRecord.PatientId].Add(caseRecord.TxCaseId);
			}

			var result = new List<TreatmentCases>();
			foreach (int patientId in casesByPatient.Keys.OrderBy(id => names[id], StringComparer.OrdinalIgnoreCase).ThenBy(id => id))
			{
				if (abortDlg != null && abortDlg.UserAborted())
					break;
				HashSet<int> caseIds = casesByPatient[patientId];
				TreatmentCases cases = new Patient(patientId).Progress.TreatmentCases;
				cases.RemoveAll(c => !caseIds.Contains(c.CaseId));
				var procedures = new Dictionary<int, ProcedureRecord>();
				foreach (ProcedureRecord procedure in ProcedureRecord.LoadAllForPatient(patientId))
					procedures[procedure.ProcedureId] = procedure;
				foreach (TxCase txCase in cases)
				{
					txCase.RemoveProcedures(p => !procedures.ContainsKey(p.ProcedureId)
						|| (filter.ProcedureFilter != null && !filter.ProcedureFilter(procedures[p.ProcedureId])));
					foreach (ProcedureContainer procedure in txCase.FilteredProcedures)
						procedure.PatientId = patientId;
				}
				result.Add(cases);
			}
			return result.ToArray();
		}
	}
}
