/*
 * Wizard page that holds the offsetting adjustments and the family's provider balances as settable
 * sequences, matching the context members of the same names.
 */
using Pelnero.Family.Models;
using Rallato.Common.MVPCore;
using System.Collections.Generic;

namespace Pelnero.Family.Views.PatientArchive
{
	public interface IPatientArchiveOffsettingAdjustmentsView : IWizardPageView, IView
	{
		IEnumerable<OffsettingAdjustmentInfo> OffsettingAdjustments { get; set; }
		IEnumerable<ProviderBalance> FamilyProviderBalances { get; set; }
	}
}
