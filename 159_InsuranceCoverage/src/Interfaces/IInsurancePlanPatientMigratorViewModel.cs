/*
 * Contract for a dialog view model that carries deductible and maximum settings across a join, a
 * carrier change or a subscriber change, as chosen by Mode. Deductibles and maximums each have
 * their own source definitions, options, results and enabled flag. AssignTargetToSource links a
 * source id to a chosen setting. The outcome is reported through DialogResult.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.Interfaces {
    public interface IInsurancePlanPatientMigratorViewModel : INotifyPropertyChanged {
        EInsuranceMigrateMode Mode { get; }
        List<InsMigrationSetting> DeductibleOptions { get; }
        bool DeductiblesEnabled { get; }
        string Message { get; }
        string DeductibleMessage { get; }
        string MaximumMessage { get; }
        List<InsMigrationSetting> Results { get; }
        List<CustomDeductibleMaxDefintion> SourceDeductibles { get; }
        string Title { get; }
        DialogResult DialogResult { get; set; }
        void AssignTargetToSource(int sourceId, InsMigrationSetting insMigrationSetting);
        bool MaximumsEnabled { get; }
        List<CustomDeductibleMaxDefintion> SourceMaximums { get; }
        List<InsMigrationSetting> MaximumOptions { get; }
        List<InsMigrationSetting> DeductibleResults { get; }
        List<InsMigrationSetting> MaximumResults { get; }
    }
}
