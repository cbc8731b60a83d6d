using Rallato.POAssist;
using Rallato.POAssist.Progress;
using Rallato.Common.Progress;
using System;
using Rallato.POAssist.Progress.Items;
using Rallato.POAssist.Progress.TxCases;

namespace Rallato.Controls.Presenter
{
	/// <summary>
	/// Summary description for PresenterProgress.
	/// </summary>
	public class PresenterProgressFilter : ProgressFilter
	{
		#region Properties

		/// <summary>
		/// Gets or sets a valid case record.
		/// </summary>
		/// <value>A valid, non-null <see cref="TxCase" />.</value>
		/// <remarks>
		/// If the property is set to null, the base progress filter applies. Otherwise procedures in the date range
		/// are included unless their status is case completed, case pending, case refused or case referred; such
		/// procedures are only included when they are related to the instance of <see cref="TxCase" />.
		/// </remarks>
		public TxCase ViewByCase
		{
			set
			{
				// A notice is raised only when the value differs, so assigning the same case again
				// does not refresh the filter.
				if ( m_caseRecord != value )
				{
					m_caseRecord = value;
					OnFilterModified ( new POAEventArgs (  EInfoChangedReason.FilterModified ) );
				}
			}
			get
			{
				return m_caseRecord;
			}
		}
		#endregion
		#region Constructor
		/// <summary>
		/// Constructor accepting a reference to an instance of <see cref="ProgressItems" />.
		/// </summary>
		/// <param name="progressItems">A reference to an instance of <see cref="ProgressItems" />.</param>
		public PresenterProgressFilter (ProgressItems progressItems) : base ( progressItems )
		{
			SetToDefaultChartingState();
		}
		#endregion
		#region Overrides
		/// <summary>
		/// Returns a boolean value indicating whether a <see cref="ProcedureContainer" /> passes the case based filter.
		/// </summary>
		/// <param name="item">An instance of <see cref="ProcedureContainer" />.</param>
		/// <returns>Returns <c>true</c> if the <see cref="ProcedureContainer" /> is valid.Otherwise, returns <c>false</c></returns>
		protected override bool IsValidProcedure( ProcedureContainer item )
		{
			// With no case chosen, the base filter alone decides.
			if(m_caseRecord == null)
				return base.IsValidProcedure( item );

			// Procedures with one of the four treatment-plan statuses pass only when tied to the chosen
			// case; every other status needs only a date in range. The date test comes first in
			// both cases.
			return DateIsInRange( item.Date ) && 
				( 	( item.ChartStatus != EChartStatus.TreatmentPlanB 
				&&	item.ChartStatus != EChartStatus.TreatmentPlanA 
				&&	item.ChartStatus != EChartStatus.RejectedTxCaseStatus 
				&&	item.ChartStatus != EChartStatus.TreatmentPlanC ) 
				||	ProcedureTiedToSelectedCase( item ) );
		}

		/// <summary>
		/// Method for checking if a procedure ties to the selected case.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		private bool ProcedureTiedToSelectedCase(Rallato.POAssist.Progress.Items.ProcedureContainer item)
		{
			bool result = false;

			// TxCaseId 0 counts as belonging to the default case. For example, with CaseId 5 and
			// IsDefaultCase true, procedures with id 5 and with id 0 both match; with
			// IsDefaultCase false, only id 5 matches.
			if(item.TxCaseId == m_caseRecord.CaseId || (m_caseRecord.IsDefaultCase && item.TxCaseId == 0))
				result = true;

			return result;
		}
		#endregion
		#region Fields
		private TxCase m_caseRecord;
		#endregion
	}
}
