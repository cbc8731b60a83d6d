/*
 * Contract for a carrier-picking dialog. It holds the carrier list, the selected carriers and
 * their ids, whether several can be picked, whether OK is enabled, and the dialog result.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using InsuranceCoverage.Models;

namespace InsuranceCoverage.Interfaces {  

    public interface ISelectInsuranceCarrierViewModel {
        List<InsuranceCarrier> Carriers { get; set; }
        DialogResult DialogResult { get; set; }
        bool IsMultiSelectEnabled { get; }
        bool OkEnabled { get; }
        List<InsuranceCarrier> Selected { get; set; }
        List<int> SelectedIds { get; }
    }
}
