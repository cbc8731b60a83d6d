using System;
using Rallato.Common.TxPresenter;
using Rallato.POAssist.Progress.TxCases;
using Rallato.Shared.Nondb;

namespace Rallato.Controls.TxPresenter
{
	/// <summary>Which of the patient's dental insurances.</summary>
	public enum InsClassEnum
	{
		Primary,
		Secondary
	}

	public static partial class TxCaseHelper
	{
		/// <summary>Set while the Treatment Planner closes.</summary>
		public static bool IsTxPlannerClosing { get; set; }

		/// <summary>
		/// A case that is presented gets the status Proposed when the settings ask for it (TxPlanner
		/// Proposed, the explorer bar's settings), unless that status change is not allowed.
		/// </summary>
		public static void CreateProposedStatus(TxCase txCase)
		{
			if (txCase == null || RegFuncs.GetInfString("TxPlanner", "Proposed", "0") == "0" || txCase.Status == ECaseStatus.Proposed)
				return;
			string message;
			if (!txCase.IsStatusChangeLegal(ECaseStatus.Proposed, out message))
				return;
			CreateNewDefaultIfNeeded(txCase, ECaseStatus.Proposed);
			txCase.ChangeCaseStatus(ECaseStatus.Proposed, string.Empty, DateTime.Now);
		}
	}
}
