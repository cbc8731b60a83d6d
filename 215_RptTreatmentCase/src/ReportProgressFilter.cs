using System;
using System.Windows.Forms;
using RptTreatmentCase;
using Rallato.Common;
using Rallato.Common.Reports.TxPlanner;
using Rallato.POAssist.Progress.TxCases;
using Rallato.Controls;
using Rallato.POAssist;
using Rallato.POAssist.Progress.Items;
using Rallato.Common.Progress;

using Rallato.POAssist.Progress;

namespace RptTreatmentCase
{
	/// <summary>
	/// Filters Procedures by viewing case
	/// </summary>
	internal class ReportProgressFilter : Rallato.POAssist.Progress.ProgressFilter
	{
		#region Data Members

		/// <summary>
		/// The case to filter by. When it is null, the base filter rules apply unchanged.
		/// </summary>
		Rallato.POAssist.Progress.TxCases.TxCase m_caseRecord;

		#endregion
		#region Properties
		/// <summary>
		/// Only a change of reference raises FilterModified. Assigning the same case again does not
		/// filter again.
		/// </summary>
		public Rallato.POAssist.Progress.TxCases.TxCase ViewByCase
		{
			get{ return m_caseRecord;}
			set
			{
				if(m_caseRecord != value)
				{
					m_caseRecord = value;
					base.OnFilterModified(new POAEventArgs(EInfoChangedReason.FilterModified));
				}
			}
		}//property ViewByCasE
		#endregion	
		#region Constructors
		public ReportProgressFilter(ProgressItems progressItems) :
			base(progressItems)
		{
			// Sets the default charting state before any case is assigned.
			base.SetToDefaultChartingState();
		}//constructor
		#endregion
		#region Overrides
		protected override bool IsValidProcedure(ProcedureContainer item)
		{
			// Without a case, this gives the same result as the base filter.
			if(m_caseRecord == null)
				return base.IsValidProcedure(item);

			// A procedure must fall in the date range, must not be invalidated and must belong to
			// the case.
			if( base.DateIsInRange(item.Date) && (!item.IsInvalidated) &&
				ProcedureTiedToSelectedCase(item))
			{
				return true;
			}//endif
			else
			{
				return false;
			}//endif-else
		}

		/// <summary>
		/// Determines if the procedure is validly linked to the
		/// case view by the user.  Also checks if 
		/// the procedure is tied to the default case, if the 
		/// selected case is the default case
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		private bool ProcedureTiedToSelectedCase(Rallato.POAssist.Progress.Items.ProcedureContainer item)
		{
			bool found = false;

			// Complete, existing, treatment-complete and viewing procedures pass whatever their
			// case. The default case also takes procedures with a case id of 0.
			if(item.TxCaseId == m_caseRecord.CaseId  ||

				((ProcedureStatus)item.Procedure.ChartStatus ==
				ProcedureStatus.Complete                     ||

				(ProcedureStatus)item.Procedure.ChartStatus ==
				ProcedureStatus.ExTreatmentComplete			 ||

				(ProcedureStatus)item.Procedure.ChartStatus ==
				ProcedureStatus.Existing                     ||

				(ProcedureStatus)item.Procedure.ChartStatus ==
				ProcedureStatus.Viewing                     ||

				(m_caseRecord.IsDefaultCase &&
				item.TxCaseId == 0)))
			{
				found = true;
			}//endif

			return found;
		}//function ProcedureTiedToSelectedCase

		#endregion
	}
}
