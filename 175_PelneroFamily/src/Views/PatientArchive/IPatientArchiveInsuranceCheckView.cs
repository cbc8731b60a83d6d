/*
 * Wizard page showing a settable list of insurance users as display items.
 */
using Rallato.Common.MVPCore;
using System.Collections.Generic;

namespace Pelnero.Family.Views.PatientArchive
{
	public interface IPatientArchiveInsuranceCheckView : IWizardPageView, IView
	{
		IEnumerable<IDisplayPatient> InsuranceUsers { get; set; }
	}
}
