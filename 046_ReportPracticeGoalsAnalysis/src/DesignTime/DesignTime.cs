/*
 * Subclasses three view models with parameterless constructors that pass null for every base
 * constructor argument and then assign fixed values, so instances can be built without any
 * services. FilterViewModel ties the others together by assigning a SelectProviderViewModel, an
 * IncludedViewModel and a ProductionsDateSelectionViewModel from this namespace to its data
 * properties.
 */
using Report.Common.DesignTime;
using Report.Common;
using System.Diagnostics.CodeAnalysis;
using Report.PracticeGoalsAnalysis.ViewModels;

namespace Report.PracticeGoalsAnalysis.DesignTime
{
    public class ProductionsDateSelectionViewModel : ViewModels.ProductionsDateSelectionViewModel
    {
        public ProductionsDateSelectionViewModel()
           : base(null)
        {
        }
    }

    public class IncludedViewModel : ViewModels.IncludedViewModel
    {
        public IncludedViewModel()
        {
            IsComparisonChartIncluded = true;
            IsAnalysisByYearIncluded = false;
            IsAnalysisByMonthIncluded = false;
            IsAnalysisByWeekIncluded = false;
            IsAnalysisByDayIncluded = true;
            IsProductionAdjustmentsIncluded = true;
        }
    }

    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    class FilterViewModel : ViewModels.FilterViewModel
    {
        public FilterViewModel()
            : base(null, null, null, null, null, null)
        {
            // These are assigned after the base constructor has run, so they replace whatever it
            // left in these properties with the fixed design-time objects.
            ProvidersData = new SelectProviderViewModel();
            IncludedData = new IncludedViewModel();
            ProductionsDateSelectionData = new ProductionsDateSelectionViewModel();
        }
    }
}
