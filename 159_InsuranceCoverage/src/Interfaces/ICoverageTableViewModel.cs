/*
 * Defines what a coverage table view binds to and calls: edit-enable flags, record collections,
 * copay calculation choices, and commands that change the records. Mutating commands return the
 * affected records, and Update reports which objects need redrawing.
 */
using Rallato.Common.Insurance;
using Brivino.Core.DataBinding;
using Brivino.Core.Model;
using Brivino.Gui.Mvvm;
using System.Collections.Generic;

namespace InsuranceCoverage.Interfaces
{
    public interface ICoverageTableViewModel : INotifyPropertyChangedExtended
    {
        string ErrorMessage { get; set; }
        string HeaderText { get; set; }
        IEnumerable<string> DefaultCoverageTableNames { get; }
        bool NonDefaultCoverageTableControlsAreHidden { get; set; }
        TrulyObservableCollection<Models.CoverageModel> CoverageRecords { get; }
        TrulyObservableCollection<Models.CoverageModel> DefaultCoverageRecords { get; }
        TrulyObservableCollection<Models.CoverageModel> OOCoverageRecords { get; }

        // First layer binding
        bool AddEnabled { get; set; }
        bool DeleteEnabled { get; set; }
        bool Split3WayEnabled { get; set; }
        bool CopyRecordEnabled { get; set; }
        bool EditEnabled { get; set; }
        bool ClearEnabled { get; set; }
        bool CopyFromCarrierEnabled { get; set; }

        BindableEnum<CoPayCalcOptions> CopayOptions { get; }
        BindableEnum<CoPayCalcOptions> OONCopayOptions { get; }
       
        /// <summary>
        /// Holds an enum value, but the view fills it by casting a combo box index, so the enum
        /// order must match the combo items.
        /// </summary>
        CoPayCalcOptions SelectedCopayOptionIndex { get; set; }
        CoPayCalcOptions SelectedOONCopayOptionIndex { get; set; }
        IEnumerable<string> ProcedureCodes { get; }

        bool IsDefaultCoverageTableEditor { get; set; }
        bool IsEditMode { get; set; }
        bool IsOutOfNetwork { get; set; }
        /// <summary>
        /// The view assigns a list of the selected row objects here, or null.
        /// </summary>
        object Selected { get; set; }

        /// <summary>
        /// Returns the new record so the view can insert it into its grid.
        /// </summary>
        Models.CoverageModel AddCoverageRecord(string sortValue);
        List<Models.CoverageModel> DeleteSelectedCoverageRecords();
        bool ClearCoverageRecords();
        /// <summary>
        /// The view passes true for a three-way split and false for a plain copy of the selected
        /// record.
        /// </summary>
        List<Models.CoverageModel> SplitSelectedCoverageRecord(bool exclusive);
        void CopyFromCarrier();
        void CopyFromStandardCoverageTable(int standardCoverageTableIndex);
        void CopyFromInNetwork();

        /// <summary>
        /// The view redraws each object this returns, so the result must not be null.
        /// </summary>
        IEnumerable<object> Update(object formObject);

        void EditCell();
    }
}
