using System;
using System.Linq.Expressions;

namespace Report.InsuranceTransactionAnalysis.ViewModels
{
    // The two forms of SetValue that this report's view models call and their bases (Report.Common,
    // Controls.WPF) do not hold: the property named by an expression, and a theme option named with
    // its setter.
    public partial class FilterViewModel
    {
        private void SetValue<T>(ref T field, T value, Expression<Func<T>> property)
        {
            SetValue(ref field, value, ((MemberExpression)property.Body).Member.Name);
        }
    }

    public partial class ClaimDateViewModel
    {
        /// <summary>A theme option: a change by the user marks the current theme as modified.</summary>
        private void SetValue<T>(ref T field, T value, string propertyName, Action<T> setter)
        {
            SetValue(ref field, value, true, propertyName);
        }
    }

    public partial class ItemizeClaimsViewModel
    {
        /// <summary>A theme option: a change by the user marks the current theme as modified.</summary>
        private void SetValue<T>(ref T field, T value, string propertyName, Action<T> setter)
        {
            SetValue(ref field, value, true, propertyName);
        }
    }
}
