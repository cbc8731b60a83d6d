using System.Collections.Generic;
using InsEstimator;
using Rallato.Common.Insurance;

namespace Rallato.RptArchitect.TxPlanner
{
	/// <summary>
	/// The totals of a group of procedures (a treatment case) from their insurance estimates: fee,
	/// primary and secondary estimate, patient portion. A procedure added twice counts once.
	/// </summary>
	public class GroupInsEstTotals
	{
		private readonly Dictionary<int, ProcedureEstData> _procedures = new Dictionary<int, ProcedureEstData>();

		public void AddProcId(int procedureId, ProcedureEstData estimate)
		{
			if (estimate != null)
				_procedures[procedureId] = estimate;
		}

		public decimal TotalProcedureAmount
		{
			get { return Sum(e => e.Amount); }
		}

		public decimal TotalPrimInsAmount
		{
			get { return Sum(e => e.GetInsuranceEstimate(EInsurancePosition.Primary)); }
		}

		public decimal TotalSecInsAmount
		{
			get { return Sum(e => e.GetInsuranceEstimate(EInsurancePosition.Secondary)); }
		}

		public decimal PatientPortion
		{
			get { return Sum(e => e.PatPortion); }
		}

		private decimal Sum(System.Func<ProcedureEstData, decimal> value)
		{
			decimal total = 0m;
			foreach (ProcedureEstData estimate in _procedures.Values)
				total += value(estimate);
			return total;
		}
	}
}
