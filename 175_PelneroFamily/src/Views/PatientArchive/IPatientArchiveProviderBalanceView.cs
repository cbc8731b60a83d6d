/*
 * Wizard page showing per-provider balances and an optional total, plus a flag that shows text
 * about offsetting adjustment transfers.
 */
using Pelnero.Family.Models;
using Rallato.Common.MVPCore;
using System.Collections.Generic;

namespace Pelnero.Family.Views.PatientArchive
{
	public interface IPatientArchiveProviderBalanceView : IWizardPageView, IView
	{
		bool IsOffsetingAdjustmentTransferTextVisible { get; set; }

		bool IsTotalBalanceVisible { get; set; }

		IEnumerable<ProviderBalance> Balances { get; set; }

		decimal TotlaBalance { get; set; }
	}
}
