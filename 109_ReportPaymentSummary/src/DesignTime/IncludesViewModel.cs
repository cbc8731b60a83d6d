using System.Windows;
using Ninject;
using Ninject.Parameters;
using Report.Common;
using Report.PaymentSummary.Properties;

namespace Report.PaymentSummary.DesignTime
{
    /// <summary>
    /// Represents a view model for Includes in the designer.
    /// </summary>
    internal class IncludesViewModel : PaymentSummary.ViewModels.IncludesViewModel
    {
        /// <summary>
        /// Passes null to the base, so the base must tolerate a null dependency when shown in the
        /// designer.
        /// </summary>
        public IncludesViewModel() : base(null) { }
    }
}
