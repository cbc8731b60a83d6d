/*
 * Shows a migration dialog built from the affected patient count, migrate mode, amounts, origin
 * and destination custom definitions, and migration settings. It returns the WinForms
 * DialogResult.
 */
using InsuranceCoverage.Models;
using System.Collections.Generic;
using System.Windows.Forms;

namespace InsuranceCoverage.Interfaces
{
	public interface ICustomDefinitionMigratePresenter
	{
		DialogResult Show(int numberOfPatientsAffected, 
			EInsuranceMigrateMode mode,
			List<DedMaxAmount> amounts,
			List<CustomDeductibleMaxDefintion> originDefinitions,
			List<CustomDeductibleMaxDefintion> destinationDefinitions,
			List<InsMigrationSetting> insMigrationSettings);
	}
}
